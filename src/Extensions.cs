/*
 * Provides a list shuffle that returns a copy, and a reader for the member name in a lambda.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using OBTAVEL;
using UnityEngine;

public static class Extensions
{
    public static List<T> Shuffle<T>(this List<T> _List)
    {
        var newList = new List<T>(_List);

        for (var i = 0; i < newList.Count; i++)
        {
            var temp = newList[i];
            // The integer Range excludes its upper bound, so i swaps with a random index from i to
            // Count - 1; the input list is left unchanged.
            var randomIndex = UnityEngine.Random.Range(i, newList.Count);
            newList[i] = newList[randomIndex];
            newList[randomIndex] = temp;
        }
        return newList;
    }

    public static string GetMemberName<T>(Expression<Func<T>> memberExpression)
    {
        // The body must be a member access, as in () => x.Speed giving "Speed"; anything else
        // makes the cast throw.
        MemberExpression expressionBody = (MemberExpression) memberExpression.Body;
        return expressionBody.Member.Name;
    }
}
