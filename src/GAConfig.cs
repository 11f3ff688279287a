/*
 * Asset of GameAnalytics event and parameter names: start app, purchase, game start and end,
 * navigation, duration, scenes and the home collection app check.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GAConfig :ScriptableObject
{
	public string id;
	public string eventNameStartApp;
	public string eventNameIAP;
	public string eventNameStartGame;
	public string eventNameEndGame;
	public string eventNameNavigation;
	public string eventParamNameDuration;
	public string eventParamNameScenes;
	public string eventNameHomeCollectionAppCheck;

}
