using UnityEngine;
using LitJson;
using UnityEngine.Events;

#if UNITY_EDITOR
using UnityEditor;
#endif

[System.Serializable]
public class HomeCollectionConfigList
{
	public string					defaultConfigId;
	public string					imagePath1;
	public string					imagePath2;
	public string					imagePath3;
	public string					imagePath4;
	public string					imagePath5;
	public string					imagePathPromotions;
    public string                   imagePathIngamePromoButton;
    public string                   imagePathIngamePromoPopUp;
    public string                   imagePathSpecialPromoPopUp;
    public string                   imagesVersion;
    public string[]                 promoImageLanguages;

	public HomeCollectionConfigItem[]	configList;
}

[System.Serializable]
public class HomeCollectionConfigItem
{
	public string			id;						// Identificador de la configuracion
	public string			template;				// Nombre del template
	public int				numberOfButtons;		// El numero de botones que debe tener esta configuracion
	public HCConfigButton[]	buttons;				// Low lever config

    public string           softLaunchLanguage;                     // All other executions are ignored
    public string[]         softLaunchTimezones;                    // All other executions are ignored

    public string           softLaunchTemplate;
    public int              softLaunchNumberOfButtons;
    public HCConfigButton[] softLaunchButtons;

    public bool             ingamePromoActive;                      // Active or not configured ingame button
    public string           ingamePromoPosition;                    // HOME, ACTIVITY -> not case sensitive
    public IngamePromoButton[]  ingamePromoButtons;                 // Buttons config

    public IngamePromoButton[]  softLaunchIngamePromoButtons;       // Button config for soft launch

    public bool             specialPromoPopUpActive;                // Active or not pop up cross promotion
    public SpecialPromoPopUp[]  specialPromoPopUps;                 // Config for special promotion popup, random
    public SpecialPromoPopUp[]  softLaunchSpecialPromoPopUps;       // Config for soft launch special pop up, random
}

[System.Serializable]
public class HCConfigButton
{
	public string			image;					// Url de la imagen
	public string			url;					// Url de la app en la store (abrir en browser)
	public string			scheme;					// Url scheme de la app para abrir directamente desde el juego
    public string           promotionImage;         // Image de la promocion -> no case sensitive
    public bool             installed;
}

[System.Serializable]
public class IngamePromoButton
{
    public string               image;
    public string               popUpImage;
    public string               url;
    public string               scheme;
    public bool                 special;
    public IngamePromoButtonPosition    position;   // HOME, ACTIVITY -> not case sensitive   
}

[System.Serializable]
public class SpecialPromoPopUp
{
    public string               image;
    public string               url;
    public string               scheme;
    public bool                 special;
}

public class HomeCollectionConfigAsset : ScriptableObject
{
	public TextAsset				localConfig;	// Contenido local del json (para desarrollo) 
	public HomeCollectionConfigList	configList;		// Datos generales e info de todas las posibles configuraciones
    //--------------------------------------------------------------------
    // PUBLIC
    //--------------------------------------------------------------------
	public HomeCollectionConfigItem GetHomeCollectionConfig (string id, bool useDefaultIfDoesNotExist = true) {
		if (string.IsNullOrEmpty (id)) {
			return useDefaultIfDoesNotExist ? GetDefaultHomeCollectionConfig() : null;
		}

		HomeCollectionConfigItem ret = null;

		if (configList != null && configList.configList != null) {
			for (int i = 0; i < configList.configList.Length; i++) {
				if (id == configList.configList[i].id) {
					ret = configList.configList[i];
					Debug.Log(string.Format ("[HomeCollectionConfigAsset] Using config {0}", id));
					break;
				}
			}

			if (ret == null) {
				Debug.LogWarning (string.Format ("[HomeCollectionConfigAsset] HomeCollectionConfig {0} does not exist", id));
				if (useDefaultIfDoesNotExist) {
					ret = GetDefaultHomeCollectionConfig();
				}
			}
		}

		return ret;
	}

	public HomeCollectionConfigItem GetDefaultHomeCollectionConfig () {
		return GetHomeCollectionConfig (configList.defaultConfigId, false);
	}
	//--------------------------------------------------------------------
	// Jsons
	public void ImportFromLocalConfig () {
		if (localConfig == null) {
			Debug.LogWarning ("[HomeCollectionConfig] localConfig == NULL");
			return;
		}

		string content = localConfig.text;
		ImportFromJsonString (content);
	}

	public bool ImportFromJsonString (string json) {
		HomeCollectionConfigList list = null;

		try {
			list = JsonMapper.ToObject <HomeCollectionConfigList>(json);

		} catch (JsonException e) {
			Debug.LogWarning(string.Format ("[HomeCollectionConfig] {0}", e.Message));
			return false;
		}

		configList = list;

		return true;
	}

	public void SaveAsJson(string path)
	{
		var builder = new System.Text.StringBuilder();
		var writer = new JsonWriter(builder);
		writer.PrettyPrint = true;

		JsonMapper.ToJson (configList, writer);
		string json = builder.ToString();

		IOUtils.WriteFile(path, json);
	}
	//--------------------------------------------------------------------
}
