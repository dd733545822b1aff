/*
 * Pools LaserScript objects. Awake pre-creates numberLaserStart inactive lasers, and _LASER hands
 * them out in list order, adding one more when all are taken. _ResetAllLaser resets every
 * handed-out laser and rewinds count to zero. Instance points to the first pool awakened.
 */
using System.Collections.Generic;
using UnityEngine;

public class LaserObjectPool : MonoBehaviour
{
    public static LaserObjectPool Instance;
    public GameObject laserPrefab;
    public int count;
	private List<LaserScript> listLaser = new List<LaserScript>();
    public int numberLaserStart = 20;
    public string nameLaserPrefix = string.Empty;

    void Awake()
    {
		if (Instance == null)
		{
			Instance = this;
		}

		for (int i = 0; i < numberLaserStart; i++) 
        {
            GameObject laser = (GameObject)Instantiate(laserPrefab);
            laser.name = nameLaserPrefix + "_" + i;
            laser.SetActive(false);
            listLaser.Add(laser.GetComponent<LaserScript>());
        }
    }

    public LaserScript _LASER()
    {
        // With 20 made and count at 20, a 21st laser is added, count becomes 21, and index 20 is
        // returned.
        if (count >= numberLaserStart)
        {
            _LaserNew();
        }
        count++;
        return listLaser[count - 1];
    }

    public void _ResetAllLaser()
    {
		for (int i = 0; i < count; i++) 
		{
			listLaser[i].ResetLaser();	
		}

		count = 0;
    }

    private void _LaserNew()
    {
        // numberLaserStart is kept equal to the list length so the check in _LASER stays in step.
        numberLaserStart++;
        GameObject laser = (GameObject)Instantiate(laserPrefab);
        listLaser.Add(laser.GetComponent<LaserScript>());
    }
}
