using UnityEngine;

#region CUSTOM SDK ENUMS
public enum DeployMode
{
	DEVELOPMENT,
	PRODUCTION
}

public enum Device
{
	ANDROID,
	IOS
}

/// <summary>
/// Unity serializes enum fields as ints, so reordering these values changes what saved config
/// assets point to.
/// </summary>
public enum PurchaseEvent
{
	TIER1,
	TIER2,
	TIER3,
	TIER4,
	TIER10,
	/// <summary>
	/// Default for unmapped purchases. It maps to no Adjust event.
	/// </summary>
	NONE
}

public enum AnalyticsCharacterType
{
	PENELOPE,
	IZAN,
	PONG,
	ABUELO,
	HOME,
	PENNY,
	ALISON,
	CLAIRE,
	NONE
}

public enum AnalyticsNavigationType
{
	MAINMENU,
	BUYSCREEN,
	UNICORNMENU,
	UNICORNSELECTIONINVENTORY,
	ITEMSSELECTIONINVENTORY,
	SPECIAL_POPUP,
	RATE_POPUP,
	AD,
	STORE,
	OFFER,
	BTN,
	CrossPopUp,
	NONE
}

public enum AnalyticsSpecialPopUpAction
{
	OPEN,
	BUTTON1,
	BUTTON2,
	VIEW,
	IGNORE,
	CLICK,
	NONE
}

public enum GAPurchaseResultType
{
	OK,
	CANCEL,
	ERROR,
	NONE
}

/// <summary>
/// Values stored by GACartTypeConfig assets are ints, so new values go before NONE only with care.
/// </summary>
public enum GACartType
{
	PRODUCTMENU,					//Un item o producto que compras en la tienda, por ejemplo pintura de uñas para las princesas
	PRODUCTPACKMENU,				//Un paquete de productos, por ejemplo pack de painting
	UNICORNMENU,					//Un personaje que compras en la tienda, por ejemplo Penelope
	UNIVERSE,						//Cartera de puntos del jugador
	PACKUNIVERSES,					//Pack de puntos para comprar en la tienda
	FULLAPP,						//Transacciones en afiliadas que llevan a la app principal
	PUBLICIDAD,						//Cualquier cosa que sea publicidad que lleve a una afiliada, tiendas de gorras y camisetas
	FREE,							//Cualquier cosa que se descarga gratis
	NONE

}

/// <summary>
/// The kind of item a purchase gives, as GAPurchaseConfig assets store it (by name).
/// </summary>
public enum GAItemType
{
	ITEM,							//One item of a scene (BundleID, BundleID2)
	GROUP,							//A group of items, e.g. a wardrobe (BundleIDGroup)
	FULLAPP,						//The whole game without ads (inAppIDAll)
	NONE
}

#endregion
