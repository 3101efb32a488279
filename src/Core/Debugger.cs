/*
 * Builds a runtime speed-tuning panel. Awake finds two texts and six buttons among the children by
 * exact name and wires each button to a handler. Four handlers edit the min and max train speed on
 * GameController.instance in steps of decrementVal. They keep the minimum above zero and below the
 * maximum by moving both bounds together when they would meet. The other two change the current
 * speed of every train whose isCarFree is false, and Update rewrites both texts every frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Core
{
    public class Debugger:MonoBehaviour
    {

        Text TextInfo;
        Text TextInfoTrains;
        /// <summary>
        /// One step shared by all six buttons, used both for the range bounds and for train speeds.
        /// </summary>
        float decrementVal = 0.4f;

        void Awake()
        {
            // Names must match exactly; a child that is not found leaves its field unset or its
            // button unwired, and Update needs both texts.
            Transform[] childTransforms = GetComponentsInChildren<Transform>();            
            foreach (Transform loChildTransform in childTransforms)
            {
                if (loChildTransform.name== "TextInfo")
                {
                    TextInfo = loChildTransform.GetComponent<Text>();
                }
                else
                if (loChildTransform.name == "TextInfoTrains")
                {
                    TextInfoTrains = loChildTransform.GetComponent<Text>();
                }
                else
                if (loChildTransform.name == "ButtonMinValMinus")
                {
                    loChildTransform.GetComponent<Button>().onClick.AddListener(()=> { ButtonMinValMinus(); });
                }
                else
                if (loChildTransform.name == "ButtonMinValPlus")
                {
                    loChildTransform.GetComponent<Button>().onClick.AddListener(() => { ButtonMinValPlus(); });
                }
                else
                if (loChildTransform.name == "ButtonMaxValPlus")
                {
                    loChildTransform.GetComponent<Button>().onClick.AddListener(() => { ButtonMaxValPlus(); });
                }
                else
                if (loChildTransform.name == "ButtonMaxValMinus")
                {
                    loChildTransform.GetComponent<Button>().onClick.AddListener(() => { ButtonMaxValMinus(); });
                }
                else
                if (loChildTransform.name == "ButtonActiveValMinus")
                {
                    loChildTransform.GetComponent<Button>().onClick.AddListener(() => { ButtonActiveValMinus(); });
                }
                else
                if (loChildTransform.name == "ButtonActiveValPlus")
                {
                    loChildTransform.GetComponent<Button>().onClick.AddListener(() => { ButtonActiveValPlus(); });
                }
            }
        }

        void ButtonActiveValMinus()
        {            
            // Only trains with isCarFree false change, and unlike the range buttons no bound is
            // checked.
            ChangeTrainsSpeed(-decrementVal);
        }
        void ButtonActiveValPlus()
        {            
            ChangeTrainsSpeed(decrementVal);
        }
        void ButtonMinValMinus()
        {
            float val = GameController.instance.minTrainSpeed;
            // Lowers only while the result stays above zero: 1.0 becomes 0.6, while 0.3 stays 0.3.
            if(val- decrementVal > 0)
            {
                val -= decrementVal;
            }

            GameController.instance.minTrainSpeed = val;
        }
        void ButtonMinValPlus()
        {
            float val = GameController.instance.minTrainSpeed;
            // When the raised minimum would reach the maximum, both move up so their gap is kept:
            // min 2.0 and max 2.2 become 2.4 and 2.6.
            if (val+ decrementVal < GameController.instance.maxTrainSpeed)
            {
                val += decrementVal;
                GameController.instance.minTrainSpeed = val;
            }
            else
            {
                GameController.instance.minTrainSpeed += decrementVal;
                GameController.instance.maxTrainSpeed += decrementVal;

            }
        }
        void ButtonMaxValPlus()
        {
            // Raising the maximum cannot cross the minimum, so no check is needed.
            GameController.instance.maxTrainSpeed += decrementVal;
        }
        void ButtonMaxValMinus()
        {
            float val = GameController.instance.maxTrainSpeed;
            // When the maximum would drop to the minimum, both shift down together, but only while
            // the minimum stays above zero.
            if (val - decrementVal > GameController.instance.minTrainSpeed)
            {
                val -= decrementVal;
                GameController.instance.maxTrainSpeed = val;
            }
            else
            {
                // Example: min 1.0 and max 1.2 become 0.6 and 0.8, while with min 0.3 nothing
                // changes.
                if (GameController.instance.minTrainSpeed - decrementVal > 0)
                {
                    GameController.instance.minTrainSpeed-= decrementVal;
                    GameController.instance.maxTrainSpeed -= decrementVal;

                }
            }
        }

        void Update()
        {
            TextInfo.text = "Диапазон мин= " + GameController.instance.minTrainSpeed + " макс: " + GameController.instance.maxTrainSpeed;

            string strTrains = string.Empty;

            // Lists the same trains that ChangeTrainsSpeed adjusts, one name and speed per line.
            foreach(TrainController trainTemp in GameController.instance.list_Trains)
            {
                if (trainTemp.isCarFree == false)
                {
                    strTrains += "\n" + trainTemp.name + " speed: " + trainTemp.speed;
                }
            }
            TextInfoTrains.text = strTrains;
        }

        void ChangeTrainsSpeed(float _val)
        {
            foreach (TrainController trainTemp in GameController.instance.list_Trains)
            {
                if (trainTemp.isCarFree == false)
                {
                    trainTemp.speed += _val;
                }
            }
        }

    }
}
