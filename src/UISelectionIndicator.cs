/*
 * Fits this UI element's RectTransform around the on-screen footprint of the first renderer found
 * on obj or its children, every frame. RendererBoundsInScreenSpace projects all eight corners of
 * that renderer's world bounds through Camera.main and keeps the minimum and maximum x and y.
 * Update then puts the rect's position at the lower-left corner and sets its size to the width and
 * height. The corner array is a static buffer, allocated once and shared by all instances.
 */
using UnityEngine;

public partial class UISelectionIndicator : MonoBehaviour {
	static Vector3[] screenSpaceCorners;

	public GameObject obj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The renderer is looked up again every frame, and GetComponentInChildren also checks obj
		// itself.
		Rect rect = RendererBoundsInScreenSpace(obj.GetComponentInChildren<Renderer>());

		RectTransform rt = GetComponent <RectTransform>();

		// position places the pivot, so the box lines up with the footprint only when the pivot is
		// at the lower-left, (0,0).
		rt.position = new Vector2(rect.xMin, rect.yMin);
		rt.sizeDelta = new Vector2(rect.width, rect.height);
	}

	static private Rect RendererBoundsInScreenSpace(Renderer r)
	{
		Bounds b = r.bounds;
		// The buffer is allocated on first use only, and the same eight slots are overwritten on
		// every later call.
		if (screenSpaceCorners == null)
		{
			screenSpaceCorners = new Vector3[8];
		}


		Camera cam = Camera.main;

		// The eight corners cover every combination of plus or minus extents on x, y and z.
		screenSpaceCorners[0] = cam.WorldToScreenPoint(new Vector3(b.center.x + b.extents.x, b.center.y + b.extents.y, b.center.z + b.extents.z));
		screenSpaceCorners[1] = cam.WorldToScreenPoint(new Vector3(b.center.x + b.extents.x, b.center.y + b.extents.y, b.center.z - b.extents.z));
		screenSpaceCorners[2] = cam.WorldToScreenPoint(new Vector3(b.center.x + b.extents.x, b.center.y - b.extents.y, b.center.z + b.extents.z));
		screenSpaceCorners[3] = cam.WorldToScreenPoint(new Vector3(b.center.x + b.extents.x, b.center.y - b.extents.y, b.center.z - b.extents.z));
		screenSpaceCorners[4] = cam.WorldToScreenPoint(new Vector3(b.center.x - b.extents.x, b.center.y + b.extents.y, b.center.z + b.extents.z));
		screenSpaceCorners[5] = cam.WorldToScreenPoint(new Vector3(b.center.x - b.extents.x, b.center.y + b.extents.y, b.center.z - b.extents.z));
		screenSpaceCorners[6] = cam.WorldToScreenPoint(new Vector3(b.center.x - b.extents.x, b.center.y - b.extents.y, b.center.z + b.extents.z));
		screenSpaceCorners[7] = cam.WorldToScreenPoint(new Vector3(b.center.x - b.extents.x, b.center.y - b.extents.y, b.center.z - b.extents.z));

		// The running bounds start at corner 0, so the loop only needs to compare corners 1 to 7.
		float accMinX = screenSpaceCorners[0].x;
		float accMinY = screenSpaceCorners[0].y;
		float accMaxX = screenSpaceCorners[0].x;
		float accMaxY = screenSpaceCorners[0].y;

		for (int i = 1; i < 8; i++)
		{
			if (screenSpaceCorners[i].x < accMinX)
			{
				accMinX = screenSpaceCorners[i].x;
			}

			if (screenSpaceCorners[i].y < accMinY)
			{
				accMinY = screenSpaceCorners[i].y;
			}

			if (screenSpaceCorners[i].x > accMaxX)
			{
				accMaxX = screenSpaceCorners[i].x;
			}

			if (screenSpaceCorners[i].y > accMaxY)
			{
				accMaxY = screenSpaceCorners[i].y;
			}
		}

		return Rect.MinMaxRect(accMinX, accMinY, accMaxX, accMaxY);
	}
}
