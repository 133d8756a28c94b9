/*
 * Declares two serializable structs, one holding a weather condition text and one a wind speed,
 * both kept as strings.
 */
using System;
using UnityEngine;
using System.Net.NetworkInformation;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Networking;


#region 外部存储串
[Serializable]
public  struct Weather
{
    public string main;
}
[Serializable]
public struct Wind
{
    public string speed;
}
#endregion
