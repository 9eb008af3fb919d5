/*
 * Rotates the object about its vertical axis from horizontal touch drags. Each frame a press
 * inside touchDragPanel can switch dragging on. Check then turns the first touch's movement into a
 * speed in posTarget.x, eases that speed off once dragging stops, and adds it to the accumulated
 * yaw curYVal. RotateLeft and RotateRight set the same speed, and clearing canDrag pins the object
 * at a fixed angle.
 */
using UnityEngine;
using System.Collections.Generic;
public enum BallType
{
    NONE,
    NORMAL,
    FAST,
    DUPLO,
    BOOM,
    ANIMATE,
    STOP,
    TELEPORT,
    EXPAND,
    BOING

}

public enum CarStates
{
    NONE,
    FREEZE
}
public enum FinderType
{
    NONE,
    BALL,
    PLAYER
}
public enum GameMode
{
    NONE,
    LEAGUE,
    BATTLE
}
public enum PlayerStates
{
    NONE,
    COLLIDER,
    FALL,
    WIN
}
public enum PlayerType
{
    NONE,
    PLAYER,
    CPU
}
public enum StageStates
{
    NONE,
    FREEZE
}
public enum Team
{
	NONE,
	RED,
	BLUE
}

public enum Tiers
{
	NONE,
	TIER1,
	TIER2,
	TIER3,
	TIER4,
	TIER5
}public class TouchAndDragCharacter : MonoBehaviour
{
    [SerializeField]
    private float touchSensitivty = 15.0f;
    [SerializeField]
    private bool canDrag = true;
	[SerializeField]
	private bool allowDragging = true;
	/// <summary>
	/// Screen region where a press may start a drag; when unassigned, no press turns dragging on.
	/// </summary>
	public RectTransform touchDragPanel;

    
    private Vector2 mouseDelta;
    [SerializeField]
    public float slowdownSpeed = 30.0f;
    private float curYVal;
    private float initialEulerAnglesY;

    public bool CanDrag { get => canDrag; set => canDrag = value; }
	public bool AllowDragging { get => allowDragging; set => allowDragging = value; }

	[SerializeField]
    public List<Transform> childs = new List<Transform>();

    #region Private Fields
    [SerializeField]
	private float deathZoneDist = 1.0f;
	private Vector2 startTouch;
	private Vector2 posTarget;
	private float currDeathZone;
	private static System.Action<Transform> dz;
    #endregion

    #region MonoBehaviour Methods
    void Update()
    {
		CheckTouchDragRect();
		Check();
    }
    #endregion

    /// <summary>
    /// Seeds curYVal from the current yaw and cancels any drag in progress.
    /// </summary>
    public void InitTouchAndDrag()
    {
        curYVal = transform.eulerAngles.y;
		allowDragging = false;
    }

    private void Check()
	{
        if (allowDragging)
        {
            if (Input.touches.Length > 0)
            {
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    startTouch = Input.touches[0].position;
                    currDeathZone = deathZoneDist;
                }

                if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
                {
                    allowDragging = false;
                }
                    
                if (Input.touches[0].phase == TouchPhase.Moved)
                {
                    float touchDelta = startTouch.x - Input.touches[0].position.x;

                    float val = Mathf.Abs(touchDelta);

                    // Once the touch has travelled deathZoneDist pixels horizontally from where it
                    // began, the dead zone drops to zero, so every later move in the same touch
                    // counts.
                    if (val >= currDeathZone)
                    { 
                        currDeathZone = 0;

                        // Only the movement since the last frame is used, clamped to ±50; a touch
                        // that stops moving keeps the last value.
                        posTarget = Input.touches[0].deltaPosition;

                        if(posTarget.x > 50.0f)
                        {
                            posTarget.x = 50.0f;
                        }
                        else if(posTarget.x < -50.0f)
                        {
                            posTarget.x = -50.0f;
                        }

                        Debug.Log(posTarget.x);
                    }
                }
            }
        }
        else
        {
            
         
                // Without a drag, the speed eases toward zero by slowdownSpeed per second. For
                // example, from 50 at the default 30 this takes about 1.6 s, and anything within
                // ±1 snaps to 0.
                if (posTarget.x > 1.0f)
                {
                    posTarget.x -= slowdownSpeed * Time.deltaTime;
                }
                else if (posTarget.x < -1.0f)
                {
                    posTarget.x += slowdownSpeed * Time.deltaTime;
                }
                else
                {
                    posTarget.x = 0.0f;
                }

            
        }

        if (canDrag)
        {
            // At posTarget.x 50, sensitivity 15 and a 0.02 s frame, the yaw grows by 15 degrees.
            curYVal += posTarget.x * touchSensitivty * Time.deltaTime;
            gameObject.transform.rotation = Quaternion.Euler(0, -curYVal, 0);
        }
        else
        {
            // With dragging disabled, the object is held at 140 degrees and each child is set to
            // the identity world rotation.
            gameObject.transform.rotation = Quaternion.Euler(0, 140, 0);
            childs.ForEach(c => c.transform.rotation = Quaternion.identity);
        }
	}

	private void CheckTouchDragRect()
	{
		// Dragging is only toggled on the first frame of a press and only while canDrag is set; a
		// press outside the panel ends it.
		if (touchDragPanel && Input.GetMouseButtonDown(0))
		{
            if (canDrag)
            { 
                if (RectTransformUtility.RectangleContainsScreenPoint(touchDragPanel, Input.mousePosition))
                {
                    allowDragging = true;
                    Debug.Log(allowDragging);
                }
                else
                {
                    Debug.Log(allowDragging);
                    allowDragging = false;
                }
            } 
		}
	}

	/// <summary>
	/// Sets a small speed that, when no drag is active, decays to zero in about 0.05 s at the
	/// default slowdownSpeed.
	/// </summary>
	public void RotateRight()
	{ 
        posTarget.x = -2.5f;
    }

    public void RotateLeft()
    {
        posTarget.x = 2.5f;
    }
}
