/*
 * Writes the TextMesh beside it, either from the game's text table or as given.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConfigText : MonoBehaviour
{
    /// <summary>
    /// The text table, loaded on first use from the key=text file Text.txt.
    /// </summary>
    private static Dictionary<string, string> table;

    /// <summary>
    /// Shows the table's text for this key; a key the table lacks is shown as it is.
    /// </summary>
    public string String
    {
        set { RealString = Table().GetValueOrDefault(value, value); }
    }

    public string RealString
    {
        set { GetComponent<TextMesh>().text = value; }
    }

    private static Dictionary<string, string> Table()
    {
        if (table == null)
        {
            table = new Dictionary<string, string>();
            foreach (string line in Resources.Load<TextAsset>("Text").text.Split('\n'))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    table[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                }
            }
        }
        return table;
    }
}
