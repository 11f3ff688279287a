/// <summary>
/// The game's grid for the dress-up side menu: an NGUI grid, repositioned after garments are hidden.
/// </summary>
public class UIMyGrid : UIGrid
{
}
