/*
 * Links paths by name: in Awake each WayPath whose name matches a configured mainWay gets
 * references to the paths named in listSimilarPaths, added to its list_SimilarWays.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WayPathSimilar : MonoBehaviour
{
    public List<Params> list_similarParams = new List<Params>();
    [System.Serializable]
    public class Params
    {
        public string mainWay;
        public List<string> listSimilarPaths = new List<string>();

        /// <summary>
        /// Exact, case-sensitive string match against the listed names.
        /// </summary>
        public bool IsContainsWay(string wayName)
        {
            for (int i = 0; i < listSimilarPaths.Count; i++)
            {
                if (listSimilarPaths[i] == wayName)
                {
                    return true;
                }
            }
            return false;
        }
    }

    private void Awake()
    {
        var allWays = new List<WayPath>(FindObjectsOfType<WayPath>());
        foreach (WayPath element in allWays)
        {
            foreach (Params param in list_similarParams)
            {
                if (param.mainWay == element.name)
                {
                    foreach (string string_element in param.listSimilarPaths)
                    {
                        // Takes the first WayPath with that name, or adds null if none matches;
                        // inactive paths are not returned by FindObjectsOfType, so their names
                        // also yield null.
                        element.list_SimilarWays.Add(allWays.Where(elem => elem.name == string_element).FirstOrDefault());
                    }
                }
            }
        }
    }
}
