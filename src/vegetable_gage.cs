/*
 * Empty component whose Start and Update do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class vegetable_gage : MonoBehaviour
{
	public void Start ()
	{
	}
	
	public void Update ()
	{
	}
}
