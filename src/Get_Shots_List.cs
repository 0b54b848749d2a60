/*
 * On enable, prints Max_Hits for Track_3 through Track_235 loaded from Resources.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Get_Shots_List : MonoBehaviour 
{
	void OnEnable()
	{
		for(int i=3;i<=235;i++)
		{
			GameObject obj = Resources.Load("Track_"+i) as GameObject;
			print("Level "+i+" => "+obj.GetComponent<Track_Data>().LD.Max_Hits);
		}
	}
}
