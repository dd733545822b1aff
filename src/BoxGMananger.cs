/*
 * Keeps a single BoxGMananger. Instance creates a new GameObject carrying the component when none
 * exists, and Awake destroys the GameObject of any later copy. InfoG is a serializable record of
 * four integer indices.
 */
using UnityEngine;

public class BoxGMananger : MonoBehaviour
{
	private static BoxGMananger s_instance;

	public static BoxGMananger Instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject go = new GameObject();
				s_instance = go.AddComponent<BoxGMananger>();
				go.name = "Singleton - " + "BoxGManager";
			}
			return s_instance;
		}

		private set
		{
		}
	}

	void Awake()
	{
		// Comparing instance IDs lets the surviving instance pass its own Awake without destroying
		// itself.
		if (s_instance != null && s_instance.GetInstanceID() != GetInstanceID())
			Destroy(gameObject);
		else
			s_instance = this;
	}

	public static bool HasInstance()
	{
		return s_instance != null;
	}
}

[System.Serializable]
public class InfoG
{
	public int index;
	public int indexContact;

	public int indexDirectionLaserNew;
	public int indexLaserOnBoxNew;
}
