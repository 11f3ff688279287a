/*
 * Pins this object to a side, corner or center of the UI camera's pixel rect every frame, edit
 * mode included, shifted by fractions of the screen size before conversion to world space.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnchorPoint : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center
	}

	public Side side = Side.Center;
	public Vector3 relativeOffset = Vector3.zero;
	public Camera uiCamera;

	Transform mTrans;

	void Awake(){
		mTrans = transform;
	}

	void Update(){
		if (uiCamera != null) {
			Rect cr = uiCamera.pixelRect;
			float centerX = (cr.xMin + cr.xMax) * 0.5f;
			float centerY = (cr.yMin + cr.yMax) * 0.5f;
			float centerZ = relativeOffset.z;
			Vector3 pos = new Vector3(centerX, centerY, centerZ);

			if (side != Side.Center) {
				if (side == Side.Right || side == Side.TopRight || side == Side.BottomRight) {
					pos.x = cr.xMax;
				} else if (side == Side.Top || side == Side.Center || side == Side.Bottom) {
					pos.x = centerX;
				} else {
					pos.x = cr.xMin;
				}
				
				if (side == Side.Top || side == Side.TopRight || side == Side.TopLeft) {
					pos.y = cr.yMax;
				} else if (side == Side.Left || side == Side.Center || side == Side.Right) {
					pos.y = centerY;
				} else {
					pos.y = cr.yMin;
				}
			}
	
			float width = cr.width;
			float height = cr.height;

			// Offsets are fractions of the rect: on a 1920-wide view, an x of 0.1 moves 192
			// pixels.
			pos.x += relativeOffset.x*width;
			pos.y += relativeOffset.y*height;

			if (uiCamera.orthographic) {
				pos.x = Mathf.RoundToInt(pos.x);
				pos.y = Mathf.RoundToInt(pos.y);
			}


			pos = uiCamera.ScreenToWorldPoint(pos);
			// The converted depth is replaced by the offset's z.
			pos.z = relativeOffset.z;

			// Writes the position only when it actually differs.
			if (mTrans.position != pos) {
				mTrans.position = pos;
			}
		}
	}
}
