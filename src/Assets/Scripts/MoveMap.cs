using UnityEngine;

/// <summary>
/// Специальный класс, который умеет сдвигать саму карту в точную противоположную сторону,
/// куда пользователь ткнул экран и определенное смещение. 
/// </summary>
public class MoveMap : MonoBehaviour{
	
	/// <summary>
	/// Drags are only honoured when the touch lands inside this world-space rectangle: x from -406
	/// to 486, y from -353 to 285.
	/// </summary>
	private float xmin = -406; // bound of clickable area
	private float xmax = 486f; // bound of clickable area
	private float ymin = -353f; // bound of clickable area
	private float ymax = 285f; // bound of clickable area
	/// <summary>
	/// The map position itself is clamped to this rectangle, so the map moves at most 160 units
	/// left or right of the origin.
	/// </summary>
	private float mapXMin = -160f; // bound of total map area
	private float mapXMax = 160f; // bound of total map area
	private float mapYMin = -337f; // bound of total map area
	private float mapYMax = 345f; // bound of total map area
	private static MoveMap _inst; // Static singleton property 
	
	private Vector2 startMouseMovePosition=Vector2.zero; // Начальная позиция, когда пользователь начал двигать камеру
	private Vector2 endMouseMovePosition=Vector2.zero;   // Конечная позиция, когда пользователь закончил двигать камеру
	private bool mouseMoveStarted=false;

    public static MoveMap Instance
    {
        get
        {
            if (!_inst)
            {
                _inst = GS.FindObj<MoveMap>();
            }
            return _inst;
        }
    }

	/// <summary>
	/// Resets the camera back to starting position.
	/// </summary>
	public void SetDefaultPosition(){
		// The origin lies inside the clamp rectangle, so this position never needs clamping.
		transform.position = new Vector3(0f, 0f, 0f);
	}
	
	/// <summary>
	/// One-finger drag of the map. It is ignored while the tutorial runs or while any dialog,
	/// modal, tools window or bank is visible.
	/// </summary>
	void Update()
	{
		if (!TutorialController.TutorialEnabled())
		{
			// Если смотрим на какой-либо диалог или window, то запрещаем двигать камеру
	    	if (Input.touchCount > 0)
			{
				// Only the first touch is read, so a second finger never adds to the drag.
				Touch touch = Input.touches[0];
				if (touch.phase == TouchPhase.Moved)
				{
					var pos = Camera.main.ScreenToWorldPoint(touch.position);
					if (pos.x >= xmin && pos.x <= xmax && pos.y >= ymin && pos.y <= ymax && !Utility.ExistActiveDialog &&
						!Utility.ExistModalDialog && !Utility.ToolsDialogVisible && !Singleton<BankController>.GetSingleton().IsVisible)
	            	{
				    	Vector3 newOffset = new Vector3(touch.deltaPosition.x, touch.deltaPosition.y, 0f);
						// Лучше увеличение на x3, чтобы был более естественный вид					
				    	newOffset *= 3;
				    
				    	// The finger delta, tripled, is added to the map position. A 10-pixel drag
				    	// to the right moves the map 30 units right.
				    	Vector3 targetPos = transform.position + newOffset;
			    		//Утилита следит за тем, чтобы камера не показала нам просвет в области 
						//когда карта полностью передвинута в начальное положение.
				    	targetPos = ClampVectorToMapSize(targetPos);
				    	transform.position = targetPos;
    	    		}
			
				}
			}
		}
    }
    
    /// <summary>
    /// Simple checking, that camera does not show white space.
    /// </summary>
    /// <param name="pos">Pos.</param>
    private Vector3 ClampVectorToMapSize(Vector3 pos){
    	// x and y are clamped independently and z is kept. For example (200, -400, 5) becomes
    	// (160, -337, 5).
    	float x = 0f;
    	float y = 0f;
    	float z = 0f;
    	if(pos.x < mapXMin){
    		x = mapXMin;
    	} else if(pos.x > mapXMax){
    		x = mapXMax;
    	} else {
    		x = pos.x;
    	}
    	
    	if(pos.y < mapYMin){
    		y = mapYMin;
    	} else if(pos.y > mapYMax){
    		y = mapYMax;
    	} else {
    		y = pos.y;
    	}
    	
    	z = pos.z;
    	return new Vector3(x, y, z);
    }
}
