/*
 * Asset that builds a scene-id to cart-type lookup from its rows on enable; GetConfig answers NONE
 * for scenes not listed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GACartTypeConfig : ScriptableObject 
{
	public List<GACartTypeBySceneConfig> config;
	private Dictionary<string, GACartType> configDictionary = new Dictionary<string, GACartType>();
	
	void OnEnable()
	{
		Configure();
	}
	
	private void Configure()
	{
		if(config != null && config.Count >0)
		{
			for(int i = 0;i<config.Count;i++)
			{

				// Rows without a scene id are skipped; a repeated scene id makes Dictionary.Add
				// throw.
				if(!string.IsNullOrEmpty(config[i].sceneId))
				{
					configDictionary.Add(config[i].sceneId, config[i].cartType);
				}
			}
		}
	}
	
	public GACartType GetConfig(string sceneId)
	{
		GACartType cartType = GACartType.NONE;
		if(configDictionary.TryGetValue(sceneId,out cartType))
		{
			return cartType;
		}
		else
		{
			return GACartType.NONE;
		}
	}
	
}
