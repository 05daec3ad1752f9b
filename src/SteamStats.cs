/*
 * Holds a stat record type whose values start at -1 until set, plus upload hooks whose bodies are
 * empty.
 */
using UnityEngine;

public class SteamStats : MonoBehaviour
{
	public class StatData
	{
		public enum DataType
		{
			Integer,
			Float,
		}

		public string StatName;
		public DataType Type;
		public int IntValue;
		public float FloatValue;
		
		public StatData(string name, DataType dataType)
		{
			StatName = name;
			Type = dataType;
			IntValue = -1;
			FloatValue = -1f;
		}
	}

	// Upload all steam stats
	public static void UploadStats()
	{
	}

    public void ReuploadAchivements() {
   
    }
}
