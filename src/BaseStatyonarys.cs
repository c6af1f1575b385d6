/*
 * Plain serializable holder of one yes/no stationary state.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BaseStatyonarys
{
    public Stationarys CurrentStatyonary;
    public enum Stationarys { no,yes}
	void Start () 
    {

	}
	
	void Update () 
    {

	}
}
