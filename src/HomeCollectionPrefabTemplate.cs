/// <summary>
/// The template of a home-collection prefab. Nothing reads it, so it names none.
/// </summary>
public enum HomeCollectionPrefabTemplate
{
}
