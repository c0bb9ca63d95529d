using UnityEngine;

public class DragNDrop : MonoBehaviour {


	public bool complete = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 viewportPtL = Camera.main.ScreenToViewportPoint(Input.mousePosition); // get from [0,0] bottom-left to [1,1] top-right
		viewportPtL -= new Vector2(0.5f , 0.5f); // from [-0.5,-0.5] bottom-left to [+0.5,+0.5] top-right

		Rect r = gameObject.GetComponent<RectTransform>().rect;
		Vector3 offset = new Vector3(r.width * viewportPtL.x, r.height * viewportPtL.y, 1);
		Draggable[] objs = GetComponentsInChildren<Draggable> ();
		foreach (Draggable obj in objs)
		{
			if (Input.GetMouseButtonDown (0)) { // Start dragging if over
				if (obj.GetComponent<HoverableComponent>().isOver) {
					obj.isDragged = true;
				}
			}

			if (Input.GetMouseButtonUp (0)) { // End dragging when let go; check if dropped in zone
				obj.isDragged = false; // stop dragging
				DropZone firstZone = obj.dropZones[0];

				float d = Vector3.Distance(firstZone.transform.localPosition, obj.transform.localPosition);
				if (d < 100) { // drop range
					obj.transform.localPosition = firstZone.transform.localPosition; // snap into zone
					complete = true;
				}
			} else if (obj.isDragged) { // drag if haven't let go
				offset.y += 400; 
				obj.transform.localPosition = offset;
			}
		}

	}
}
