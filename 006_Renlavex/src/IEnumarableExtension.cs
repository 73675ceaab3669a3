/*
 * Joins the string forms of a sequence's items with a separator, a comma by default; for example,
 * 1, 2 and 3 give "1,2,3", and an empty sequence gives an empty string.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class IEnumarableExtension
{
    public static string ItemsToString<T>(this IEnumerable<T> items, string seperator = ",")
    {
        string result = "";
        for(int i=0;i<items.Count();i++)
            if (i == 0)
                result += items.ElementAt(i).ToString();
            else
                result += seperator + items.ElementAt(i).ToString();

        return result;
    }
}
