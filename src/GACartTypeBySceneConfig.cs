/*
 * One inspector row giving the cart type reported for a scene.
 */
using System;

[System.Serializable]
public class GACartTypeBySceneConfig
{
	public string sceneId;
	public GACartType cartType;
	
}
