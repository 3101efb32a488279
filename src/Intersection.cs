using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks cars inside a crossing trigger and decides which must brake; standard mode lets the first
/// car in the list go, onlyRules mode stops cars only when a rule says they yield.
/// </summary>
public class Intersection:MonoBehaviour
{
	#region ПЕРЕМЕННЫЕ
	
	///<summary>Список всех перекрёстков на карте</summary>
	static List<Intersection> list_AllIntersections = new List<Intersection>();
	
	//перечсиление возможных типов перекрёстка
	public enum IntersectionType{standard, onlyRules}
	[Header("Параметры перекрёстка")]
	public IntersectionType currentIntersectionType;	
	
	///<summary> Список машин которые находятся на перекрёстке </summary>
	public List<CarEngine> list_CarsOnIntersection = new List<CarEngine>(); 
	public List<WayPath> list_IgnoreWay = new List<WayPath> ();
	
	//класс правила для перекрёстка
	[Serializable] public class IntersectionRule
	{
		[Header("Главный путь")]
		public WayPath mainWay;
		public List<WayPath> list_OtherWays = new List<WayPath>(); //список путей, которые должны уступать mainWay
	}
	public List<IntersectionRule> list_Rules = new List<IntersectionRule> ();
	#endregion
	
	#region МЕТОДЫ

	void OnEnable()
	{
		// Every enabled crossing registers here so ResetAllIntersections can reach them all.
		list_AllIntersections.Add (this);
	}
	void OnDisable()
	{
		list_AllIntersections.Remove (this);
	}

	///<summary> Отработка попадания колёс на перекрёсток </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.root.GetComponent<CarEngine>())
		{
            CarEngine car = other.transform.root.GetComponent<CarEngine>();
            car.isCarOnIntersection = true;

			//стандарт
			if(currentIntersectionType == IntersectionType.standard)
			{
				// Cars on an ignored way pass through standard mode without joining the list, so
				// they never brake and never hold up others.
				if(!list_IgnoreWay.Contains(other.transform.root.GetComponent<CarEngine>().currentWayPath))
				{
					//тормозим если на перекрёстке есть машины
                    if (list_CarsOnIntersection.Count > 0) 
					{
						// The newcomer stops and the first car in the list is released, so at most
						// the head of the list drives while others wait.
						car.MakeMeBraking(true);
                        list_CarsOnIntersection[0].MakeMeBraking(false);
					}
					//добавляем машину в список машин перекрёстка
                    list_CarsOnIntersection.Add(car);
				}
			} 
			//правила
			else if(currentIntersectionType == IntersectionType.onlyRules)
			{
				if(!list_IgnoreWay.Contains(car.currentWayPath))
				{
					// In onlyRules mode the car is added even when on an ignored way, so it can
					// still make other cars yield.
					if(IsUnderRule(car)) ////если мы попадает под какое то правило - тормозим
					{
						car.MakeMeBraking(true);
					} 
				}	
				//добавляем машину в список машин перекрёстка
                list_CarsOnIntersection.Add(car);
			}
		}
	}

	///<summary> Выезд машин с перекрёстка </summary>
	void OnTriggerExit(Collider other)
	{
		//стандарт
		if(currentIntersectionType == IntersectionType.standard)
		{
			if(other.transform.root.GetComponent<CarEngine>())
			{
				CarEngine leavingCar = other.transform.root.GetComponent<CarEngine>();
				if(list_CarsOnIntersection.Contains(leavingCar))
				{
					list_CarsOnIntersection.Remove(leavingCar);
				}
				leavingCar.isCarOnIntersection = false;
			}
			// Runs even when the leaving collider is not a car, so any exit re-releases the head
			// of the list.
			if(list_CarsOnIntersection.Count>0)
			{
				list_CarsOnIntersection[0].MakeMeBraking(false);
			}
		} 
		//правила
		else if(currentIntersectionType == IntersectionType.onlyRules)
		{
			//выводим машину с перекрёстка
            if (other.transform.root.GetComponent<CarEngine>()) list_CarsOnIntersection.Remove(other.transform.root.GetComponent<CarEngine>());
            if (other.transform.root.GetComponent<CarEngine>()) other.transform.root.GetComponent<CarEngine>().isCarOnIntersection = false;
			
			//отпускаем первую в списке машину
            if (list_CarsOnIntersection.Count > 0) list_CarsOnIntersection[0].MakeMeBraking(false);

			//отпускаем машины которые не поляают под правила
            foreach (CarEngine item in list_CarsOnIntersection)
			{
				// Each waiting car is checked again against the cars still on the crossing; one
				// whose conflicting cars have left drives on.
				if(!IsUnderRule(item))
				{
					item.MakeMeBraking(false);
				}
			}
		}
	}

	/// <summary> if the car is under a rule, that a "true" will be retutned</summary>
	bool IsUnderRule(CarEngine _car)
	{
		// True when the car drives on one of a rule's list_OtherWays and some car on the crossing
		// is on that rule's mainWay.
		bool _isUnderRule = false;
        //для всех правил из листа правил перекрёстка
        foreach (IntersectionRule rule in list_Rules)
		{
			if(rule.list_OtherWays.Contains(_car.currentWayPath))
			{
                //для всех машин в списке перекрёстка
                foreach (var item in list_CarsOnIntersection)
				{
                    if (rule.mainWay == item.currentWayPath)
					{
						_isUnderRule = true;
					}
				}
			}
		}
		return _isUnderRule;
	}
	
	///<summary> На случай накапливания большого количества машин... полностью сбрасываем все перекрёстки</summary>
    public static void ResetAllIntersections()
	{
        // All cars are released first and only then the lists are cleared, so no car is left
        // braking with nothing to release it.
        foreach (var item in list_AllIntersections)
		{
            foreach (var car in item.list_CarsOnIntersection)
			{
				car.MakeMeBraking(false);
			}
		}
        foreach (var item in list_AllIntersections)
		{
            item.list_CarsOnIntersection.Clear();
		}
    }
	
	#endregion
}
