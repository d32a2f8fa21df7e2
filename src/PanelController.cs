/*
 * A virtual joystick panel: a touch on the left half of the canvas takes the knob and turns its
 * drag into an angle in radians, a touch on the right half reports a bomb-plant click, and D-pad
 * buttons set one of four fixed angles. SetMode picks the visible group and how a drag moves knob
 * and circle. Each angle goes through SetAngleResult, which keeps radians, degrees and the arrow
 * angle in step. The handler gets OnAngleChanged after each change and OnControllerRelease on
 * release, and Update eases the arrow angle toward the current one each frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
    private const float PI = 3.1415927f;
    private const float PIx05 = 1.5707964f;
    private const float PIx025 = 0.7853982f;
    private const float PIx075 = 2.3561945f;
    /// <summary>
    /// Sentinel for no direction; it lies far outside the -π..π range of Atan2, so no real angle
    /// can equal it.
    /// </summary>
    public const float ANGLE_NONE = -1000f;

    /// <summary>
    /// Canvas size in canvas units; Start keeps the width and derives the height from the camera
    /// aspect, e.g. 1136 / (16/9) ≈ 639.
    /// </summary>
    private float CANVAS_HEIGHT = 640f;
    private float CANVAS_WIDTH = 1136f;
    /// <summary>
    /// Circle diameter, used to place the resting knob half a circle in from the padding.
    /// </summary>
    private const float SIZE_CIRCLE_KNOB = 210f;
    /// <summary>
    /// Largest distance, in canvas units, the knob may sit from the controller center.
    /// </summary>
    private const float RADIUS_KNOB_MOVING = 54.6f;
    /// <summary>
    /// Pointer id that began the knob drag, so a second touch such as a bomb tap can't move or
    /// release the knob; -123 means no owner.
    /// </summary>
    private int mPointerIdKnob = -123;
    public Transform mTransformKnob;
    public Transform mTransformCircle;

    /// <summary>
    /// Resting center of knob and circle, computed in Start and restored on release.
    /// </summary>
    Vector2 mPointInit;

    private const float PADDING_TOUCH_PAD_LEFT = 50f;
    private const float PADDING_TOUCH_PAD_BOTTOM = 50f;
    private const float PADDING_D_PAD_LEFT = 60f;
    private const float PADDING_D_PAD_BOTTOM = 60f;

    /// <summary>
    /// Drag distance that turns a knob pinned on the rim by 90°; Start sets it to a sixth of the
    /// canvas height, about 106.5 for a 639-high canvas.
    /// </summary>
    private float mDistConsume90 = 1f;

    bool mOnDrag = false;

    public GameObject mGroupDPad;
    public GameObject mGroupTouchPad;
    public GameObject mGroupCheck;
    /// <summary>
    /// Receiver of angle, release, bomb and arrow events; every call to it is null-checked, so the
    /// panel runs without one.
    /// </summary>
    [HideInInspector]
    public IPanelControlerHanlder mHandler;

    /// <summary>
    /// Center the knob angle is measured from: the knob's position in fixed mode and the touch
    /// point in dynamic and follow-finger modes, and in follow-finger mode it keeps moving with the
    /// finger.
    /// </summary>
    private Vector2 mPointControllerTmp = Vector2.zero;
    /// <summary>
    /// Degrees from 0 to 360, or ANGLE_NONE.
    /// </summary>
    public float mAngleDegree = ANGLE_NONE;
    [HideInInspector]
    public float mAngleRad = ANGLE_NONE;
    [HideInInspector]
    public float mAngleRadArrow = ANGLE_NONE;

    ControllerMode mMode;
    // Use this for initialization
    void Start()
    {
        // With isFixedWidth false, the width stays 1136 and only the height adapts to the screen
        // aspect.
        bool isFixedWidth = false;
        if (isFixedWidth)
        {
            CANVAS_WIDTH = Camera.main.aspect * CANVAS_HEIGHT;
        }
        else
        {
            CANVAS_HEIGHT = CANVAS_WIDTH / Camera.main.aspect;
        }
        mDistConsume90 = CANVAS_HEIGHT / 6;

        // Resting center: padding plus half the circle in from the bottom-left corner, e.g. x =
        // -568 + 50 + 105 = -413.
        float xInit = (-CANVAS_WIDTH / 2f) + PADDING_TOUCH_PAD_LEFT + SIZE_CIRCLE_KNOB / 2;
        float yInit = (-CANVAS_HEIGHT / 2f) + PADDING_TOUCH_PAD_BOTTOM + SIZE_CIRCLE_KNOB / 2;
        mPointInit = new Vector2(xInit, yInit);
        //DPad Move

        float xGroupDPad = -416f;
        float yGroupDPad = -246;
        float defaultWidth = 70f;



        // Offset for the D-pad group, with -416 and -246 subtracted; with a 640-high canvas it
        // comes to (-57, 21).
        float xInitDPad = (-CANVAS_WIDTH / 2f) + PADDING_D_PAD_LEFT + defaultWidth / 2f - xGroupDPad;
        float yInitDPad = (-CANVAS_HEIGHT / 2f) + PADDING_D_PAD_BOTTOM + defaultWidth / 2f - yGroupDPad;

        // The offset is added to the current local position rather than assigned, so running this
        // twice would shift the group twice.
        Vector2 pos = mGroupDPad.transform.localPosition;
        pos += new Vector2(xInitDPad, yInitDPad);
        mGroupDPad.transform.localPosition = pos;

        // Puts knob and circle at rest, then hides the check group.
        InitController();
        mGroupCheck.SetActive(false);
    }

    void InitController()
    {
        SetControllerPosition(mPointInit);

    }

    /// <summary>
    /// Moves knob and circle together, so the knob sits on the center with zero offset.
    /// </summary>
    void SetControllerPosition(Vector2 point)
    {
        mTransformKnob.transform.localPosition = point;
        mTransformCircle.transform.localPosition = point;
    }

    /// <summary>
    /// NONE_MODE hides both groups, DPAD_MODE shows only the D-pad, and every other mode shows the
    /// touch pad and restyles circle and knob from the sprite sheet.
    /// </summary>
    public void SetMode(ControllerMode mode)
    {
        mMode = mode;
        SpriteController spriteNormal = new SpriteController("img01_78", "img01_76");
        SpriteController spriteDrag = new SpriteController("img01_92", "img01_93");
        if (mMode == ControllerMode.NONE_MODE)
        {
            mGroupDPad.SetActive(false);
            mGroupTouchPad.SetActive(false);
        }
        else if (mMode == ControllerMode.DPAD_MODE)
        {
            mGroupDPad.SetActive(true);
            mGroupTouchPad.SetActive(false);
        }
        else
        {
            mGroupDPad.SetActive(false);
            mGroupTouchPad.SetActive(true);
            // Loads every sprite of the sheet on each call that reaches here.
            Sprite[] listSprite = Resources.LoadAll<Sprite>("Images/Sprites/img01");
            Image imgCircle = mTransformCircle.GetComponent<Image>();
            Image imgKnob = mTransformKnob.GetComponent<Image>();
            // Follow-finger and dynamic modes use the first name pair and fixed mode uses the
            // second; if no sprite matches a name, that image keeps its current sprite.
            if (mMode == ControllerMode.FOLLOW_FINGER_MODE ||
                mMode == ControllerMode.DYNAMIC_MODE)
            {
                foreach (Sprite sprite in listSprite)
                {
                    if (sprite.name == spriteNormal.mSpriteNameCircle)
                    {
                        imgCircle.sprite = sprite;
                    }
                    if (sprite.name == spriteNormal.mSpriteNameKnob)
                    {
                        imgKnob.sprite = sprite;
                    }
                }
            }
            else
            {
                foreach (Sprite sprite in listSprite)
                {
                    if (sprite.name == spriteDrag.mSpriteNameCircle)
                    {
                        imgCircle.sprite = sprite;
                    }
                    if (sprite.name == spriteDrag.mSpriteNameKnob)
                    {
                        imgKnob.sprite = sprite;
                    }
                }
            }
        }
    }

    /// <summary>
    /// ANGLE_NONE clears all three angles; otherwise degrees are mapped into 0..360, e.g. -π/2
    /// gives -90 and then 270.
    /// </summary>
    void SetAngleResult(float angleRad)
    {
        if (angleRad == ANGLE_NONE)
        {
            mAngleRad = ANGLE_NONE;
            mAngleRadArrow = ANGLE_NONE;
            mAngleDegree = ANGLE_NONE;
            return;
        }
        mAngleRad = angleRad;
        //Check angle
        mAngleDegree = (float)angleRad * Mathf.Rad2Deg;
        if (mAngleDegree < 0f)
        {
            mAngleDegree += 360f;
        }
        // Only a cleared arrow is set straight to the new angle; otherwise Update eases it there
        // over later frames.
        if (mAngleRadArrow == ANGLE_NONE)
        {
            mAngleRadArrow = mAngleRad;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //Lerp for arrow :D
        if (mAngleRadArrow != mAngleRad)
        {
            // Right after a release or a first press, the arrow jumps instead of easing.
            if (mAngleRadArrow == ANGLE_NONE)
            {
                mAngleRadArrow = mAngleRad;
            }
            else
            {
                // Moves the arrow halfway to the target each frame, e.g. from 0 toward π/2 it goes
                // to π/4, then 3π/8.
                float lerpValue = Misc.LerpDegree(mAngleRadArrow, mAngleRad, 0.5f);
                mAngleRadArrow = lerpValue;
            }
        }
        if (mHandler != null)
        {
            // The handler gets the arrow every frame, ANGLE_NONE included.
            mHandler.SetAngleArrow(mAngleRadArrow);
        }
    }

    /// <summary>
    /// Maps screen pixels to canvas units with the origin at the center: the viewport 0..1 is
    /// scaled by the canvas size and shifted by half, so the screen center is (0, 0) and the left
    /// edge is x = -568.
    /// </summary>
    Vector2 GetCanvasPointFromScreenPoint(Vector3 screenPoint)
    {
        Vector3 viewPoint = Camera.main.ScreenToViewportPoint(screenPoint);
        float cW = CANVAS_WIDTH;
        float cH = CANVAS_HEIGHT;
        float resultX = viewPoint.x * cW - cW / 2;
        float resultY = viewPoint.y * cH - cH / 2;
        return new Vector2(resultX, resultY);
    }

    /// <summary>
    /// UP is π/2, DOWN is -π/2 and LEFT is π; every other value, RIGHT and NONE included, gives 0.
    /// </summary>
    public void ButtonDPadClick(Misc.GameDirection direction)
    {
        if (direction == Misc.GameDirection.UP)
        {
            SetAngleResult(PIx05);
        }
        else if (direction == Misc.GameDirection.DOWN)
        {
            SetAngleResult(-PIx05);
        }
        else if (direction == Misc.GameDirection.LEFT)
        {
            SetAngleResult(PI);
        }
        else
        {
            SetAngleResult(0f);
        }
        if (mHandler != null)
        {
            mHandler.OnAngleChanged(mAngleRad);
        }
    }

    public void ButtonDPadRelease()
    {
        // Here the angle is cleared before the handler hears the release, the reverse of
        // OnPointerUp.
        SetAngleResult(ANGLE_NONE);
        if (mHandler != null)
        {
            mHandler.OnControllerRelease();
        }
    }

    #region IPointerDownHandler implementation

    public void OnPointerDown(PointerEventData eventData)
    {
        // In D-pad mode, touches on the panel are ignored and only the D-pad buttons drive the
        // angle.
        if (mMode == ControllerMode.DPAD_MODE ||
            mMode == ControllerMode.DPAD_MODE)
        {
            return;
        }
        Vector2 point = GetCanvasPointFromScreenPoint(eventData.position);
        // The left half of the canvas (x < 0) is the joystick area and the right half plants
        // bombs; only a left-half touch takes ownership of the knob.
        if (point.x < 0)
        {//Move control
            mOnDrag = true;
            mPointerIdKnob = eventData.pointerId;
            // Dynamic and follow-finger modes move knob and circle under the finger, while fixed
            // mode measures from wherever the knob now is, which is mPointInit after a release. In
            // NONE_MODE ownership is taken but nothing moves.
            if (mMode == ControllerMode.DYNAMIC_MODE)
            {
                mPointControllerTmp = point;
                SetControllerPosition(mPointControllerTmp);
            }
            else if (mMode == ControllerMode.FIXED_MODE)
            {
                mPointControllerTmp = mTransformKnob.transform.localPosition;
            }
            else if (mMode == ControllerMode.FOLLOW_FINGER_MODE)
            {
                mPointControllerTmp = point;
                SetControllerPosition(mPointControllerTmp);
            }
        }
        else if (mHandler != null)
        {//Plant Bomb
            mHandler.OnPlantBombClick();
        }
    }

    #endregion

    #region IPointerUpHandler implementation

    public void OnPointerUp(PointerEventData eventData)
    {
        if (mMode == ControllerMode.DPAD_MODE ||
            mMode == ControllerMode.DPAD_MODE)
        {
            return;
        }
        // Only the pointer that owns the knob ends the drag; other pointers lifting are ignored.
        if (mOnDrag && eventData.pointerId == mPointerIdKnob)
        {
            mOnDrag = false;
            mPointerIdKnob = -123;
            SetControllerPosition(mPointInit);
            if (mHandler != null)
            {
                // The handler hears the release before the angle is cleared, so it can still read
                // the last mAngleRad.
                mHandler.OnControllerRelease();
            }
            SetAngleResult(ANGLE_NONE);
        }
    }

    #endregion


    #region IDragHandler implementation

    public void OnDrag(PointerEventData eventData)
    {
        // Dynamic mode works from the absolute pointer position; fixed and follow-finger modes add
        // up the per-event delta, which is in screen pixels.
        if (mOnDrag && eventData.pointerId == mPointerIdKnob)
        {

            if (mMode == ControllerMode.DYNAMIC_MODE)
            {
                ProcessDragDynamic(eventData.position);
            }
            else if (mMode == ControllerMode.FIXED_MODE)
            {
                ProcessDragFixed(eventData.delta);
            }
            else if (mMode == ControllerMode.FOLLOW_FINGER_MODE)
            {
                ProcessDragFollowFinger(eventData.delta);
            }
        }
    }

    #region DynamicMode
    /// <summary>
    /// The angle runs from the controller center to the pointer, and the knob follows the pointer
    /// but is clamped to the rim: center (0, 0) and pointer (100, 0) put the knob at (54.6, 0).
    /// </summary>
    void ProcessDragDynamic(Vector2 pointerScreen)
    {
        Vector2 pointerCanvas = GetCanvasPointFromScreenPoint(pointerScreen);
        Vector2 deltaTmp = pointerCanvas - mPointControllerTmp;
        float angle = Mathf.Atan2(deltaTmp.y, deltaTmp.x);
        SetAngleResult(angle);
        if (mHandler != null)
        {
            mHandler.OnAngleChanged(mAngleRad);
        }

        float dist = Vector2.Distance(pointerCanvas, mPointControllerTmp);
        if (dist > RADIUS_KNOB_MOVING)
        {
            float y = mPointControllerTmp.y + (Mathf.Sin(angle) * RADIUS_KNOB_MOVING);
            float x = mPointControllerTmp.x + (Mathf.Cos(angle) * RADIUS_KNOB_MOVING);
            mTransformKnob.transform.localPosition = new Vector2(x, y);
        }
        else
        {
            mTransformKnob.transform.localPosition = pointerCanvas;
        }
    }
    #endregion

    #region Fixed Mode
    void ProcessDragFixed(Vector2 delta)
    {
        // Converts the screen-pixel delta to canvas units, e.g. a 639-high canvas on a 1080-pixel
        // screen scales 10 pixels to about 5.9.
        float factor = CANVAS_HEIGHT * 1.000f / Screen.height;
        delta = delta * factor;

        Vector2 point = mTransformKnob.localPosition;
        float distanceTmp = Vector2.Distance(point, mPointControllerTmp);
        // Inside the radius, the knob moves freely with the drag.
        if (distanceTmp < RADIUS_KNOB_MOVING)
        {
            point += delta;
            mTransformKnob.localPosition = point;
        }
        else
        {//Calculate angle to make delta alway = 0;

            // On the rim, the range of the current angle decides which delta components point back
            // inward. Those are applied as a plain move, and if none applies the knob is turned
            // around the rim instead. In [0, π/2), inward means left or down; pushing right turns
            // the knob clockwise and pushing up turns it counter-clockwise.
            if (mAngleRad >= 0 && mAngleRad < PIx05)
            {//Se lesser than 90, 1st
                Misc.GameDirection canMoveX = Misc.GameDirection.LEFT;
                Misc.GameDirection canMoveY = Misc.GameDirection.DOWN;
                bool isCanMoveWithoutRotate = MoveKnobByDelta(delta, canMoveX, canMoveY);
                if (!isCanMoveWithoutRotate)
                {
                    Misc.RotateDirection rotateX = Misc.RotateDirection.CLOCK_WISE;
                    Misc.RotateDirection rotateY = Misc.RotateDirection.COUNTER_CLOCK_WISE;
                    MoveKnobByAngleDelta(delta, rotateX, rotateY);
                }
            }
            else if (mAngleRad >= PIx05 && mAngleRad <= PI)
            {//Se from 90 -> 180, 2nd
                // [π/2, π]: right or down is inward; x motion turns the knob counter-clockwise and
                // y motion clockwise.
                Misc.GameDirection canMoveX = Misc.GameDirection.RIGHT;
                Misc.GameDirection canMoveY = Misc.GameDirection.DOWN;
                bool isCanMoveWithoutRotate = MoveKnobByDelta(delta, canMoveX, canMoveY);
                if (!isCanMoveWithoutRotate)
                {
                    Misc.RotateDirection rotateX = Misc.RotateDirection.COUNTER_CLOCK_WISE;
                    Misc.RotateDirection rotateY = Misc.RotateDirection.CLOCK_WISE;
                    MoveKnobByAngleDelta(delta, rotateX, rotateY);
                }
            }
            else if (mAngleRad > -PIx05 && mAngleRad < 0f)
            {//3rd
                // (-π/2, 0): left or up is inward.
                Misc.GameDirection canMoveX = Misc.GameDirection.LEFT;
                Misc.GameDirection canMoveY = Misc.GameDirection.UP;
                bool isCanMoveWithoutRotate = MoveKnobByDelta(delta, canMoveX, canMoveY);
                if (!isCanMoveWithoutRotate)
                {
                    Misc.RotateDirection rotateX = Misc.RotateDirection.COUNTER_CLOCK_WISE;
                    Misc.RotateDirection rotateY = Misc.RotateDirection.CLOCK_WISE;
                    MoveKnobByAngleDelta(delta, rotateX, rotateY);
                }
            }
            else
            {//4th
                // The remaining range [-π, -π/2] and ANGLE_NONE both land here; right or up is
                // inward.
                Misc.GameDirection canMoveX = Misc.GameDirection.RIGHT;
                Misc.GameDirection canMoveY = Misc.GameDirection.UP;
                bool isCanMoveWithoutRotate = MoveKnobByDelta(delta, canMoveX, canMoveY);
                if (!isCanMoveWithoutRotate)
                {
                    Misc.RotateDirection rotateX = Misc.RotateDirection.CLOCK_WISE;
                    Misc.RotateDirection rotateY = Misc.RotateDirection.COUNTER_CLOCK_WISE;
                    MoveKnobByAngleDelta(delta, rotateX, rotateY);
                }
            }
        }
        #region Angle Check
        // point is the local copy read before the rim branch moved the knob, so after a rim move
        // the angle reported here is the one from before that move.
        Vector2 deltaTmp = point - mPointControllerTmp;
        float angle = Mathf.Atan2(deltaTmp.y, deltaTmp.x);
        SetAngleResult(angle);
        if (mHandler != null)
        {
            mHandler.OnAngleChanged(mAngleRad);
        }
        #endregion

        #region Fixed
        // Applies only after a free move that carried the knob past the radius and farther out
        // than before: a knob at 50 pushed 10 outward to 60 is set back to 54.6 along the angle.
        // After a rim move point is unchanged, so this is skipped.
        float distanceKnobWithController = Vector2.Distance(point, mPointControllerTmp);
        if (distanceKnobWithController > RADIUS_KNOB_MOVING && distanceKnobWithController > distanceTmp)
        {
            float y = mPointControllerTmp.y + (Mathf.Sin(angle) * RADIUS_KNOB_MOVING);
            float x = mPointControllerTmp.x + (Mathf.Cos(angle) * RADIUS_KNOB_MOVING);
            mTransformKnob.transform.localPosition = new Vector2(x, y);
        }
        #endregion

    }
    void MoveKnobByAngleDelta(Vector2 delta, Misc.RotateDirection directionRotateX, Misc.RotateDirection directionRotateY)
    {

        // Each axis turns the knob by π/2 per mDistConsume90 of drag, by size only; e.g. 10.65
        // units over a 106.5 span gives π/20 (9°). The rotate directions supply the sign, with
        // clockwise negative.
        float angleX = PIx05 / mDistConsume90 * Mathf.Abs(delta.x);
        float angleY = PIx05 / mDistConsume90 * Mathf.Abs(delta.y);
        if (directionRotateX == Misc.RotateDirection.CLOCK_WISE)
        {
            angleX *= -1f;
        }
        if (directionRotateY == Misc.RotateDirection.CLOCK_WISE)
        {
            angleY *= -1f;
        }

        float angle = angleX + angleY;


        float angleCalculate = mAngleRad + angle;
        // The knob is placed 0.1 outside the radius so the next drag still finds it on the rim
        // rather than inside.
        float x = Mathf.Cos(angleCalculate) * (RADIUS_KNOB_MOVING + 0.1f);
        float y = Mathf.Sin(angleCalculate) * (RADIUS_KNOB_MOVING + 0.1f);
        mTransformKnob.localPosition = mPointControllerTmp + new Vector2(x, y);
    }

    /// <summary>
    /// Applies only the delta components that point in the allowed directions and reports whether
    /// any did; when it returns false, the knob is left untouched.
    /// </summary>
    bool MoveKnobByDelta(Vector2 delta, Misc.GameDirection directionCanMoveX, Misc.GameDirection directionCanMoveY)
    {
        bool isMoveX = false;
        bool isMoveY = false;
        Vector2 point = mTransformKnob.localPosition;
        #region Move Delta
        if ((delta.x > 0 && directionCanMoveX == Misc.GameDirection.RIGHT) || (delta.x < 0 && directionCanMoveX == Misc.GameDirection.LEFT))
        {
            point.x += delta.x;
            isMoveX = true;
        }
        if ((delta.y > 0 && directionCanMoveY == Misc.GameDirection.UP) || (delta.y < 0 && directionCanMoveY == Misc.GameDirection.DOWN))
        {
            point.y += delta.y;
            isMoveY = true;
        }
        bool isCombine = isMoveX || isMoveY;
        if (isCombine)
        {
            mTransformKnob.localPosition = point;
        }
        return isCombine;

        #endregion
    }

    #endregion

    #region Follow Finger Mode
    void ProcessDragFollowFinger(Vector2 delta)
    {
        float factor = CANVAS_HEIGHT * 1.000f / Screen.height;
        delta = delta * factor;

        Vector2 point = mTransformKnob.localPosition;
        float distanceTmp = Vector2.Distance(point, mPointControllerTmp);
        if (distanceTmp < RADIUS_KNOB_MOVING)
        {
            point += delta;
            mTransformKnob.localPosition = point;
        }
        else
        {//Calculate angle to make delta alway = 0;
            // These defaults match the last branch below, and one of the branches always reassigns
            // them.
            Misc.GameDirection canMoveX = Misc.GameDirection.RIGHT;//Default 4th
            Misc.GameDirection canMoveY = Misc.GameDirection.UP;
            Misc.RotateDirection rotateDirectionX = Misc.RotateDirection.CLOCK_WISE;
            Misc.RotateDirection rotateDirectionY = Misc.RotateDirection.COUNTER_CLOCK_WISE;
            if (mAngleRad >= 0 && mAngleRad < PIx05)
            {//Se lesser than 90, 1st
                canMoveX = Misc.GameDirection.LEFT;
                canMoveY = Misc.GameDirection.DOWN;
                rotateDirectionX = Misc.RotateDirection.CLOCK_WISE;
                rotateDirectionY = Misc.RotateDirection.COUNTER_CLOCK_WISE;
            }
            else if (mAngleRad >= PIx05 && mAngleRad <= PI)
            {//Se from 90 -> 180, 2nd
                canMoveX = Misc.GameDirection.RIGHT;
                canMoveY = Misc.GameDirection.DOWN;
                rotateDirectionX = Misc.RotateDirection.COUNTER_CLOCK_WISE;
                rotateDirectionY = Misc.RotateDirection.CLOCK_WISE;
            }
            else if (mAngleRad > -PIx05 && mAngleRad < 0f)
            {//3rd
                canMoveX = Misc.GameDirection.LEFT;
                canMoveY = Misc.GameDirection.UP;
                rotateDirectionX = Misc.RotateDirection.COUNTER_CLOCK_WISE;
                rotateDirectionY = Misc.RotateDirection.CLOCK_WISE;
            }
            else
            {//4th
                canMoveX = Misc.GameDirection.RIGHT;
                canMoveY = Misc.GameDirection.UP;
                rotateDirectionX = Misc.RotateDirection.CLOCK_WISE;
                rotateDirectionY = Misc.RotateDirection.COUNTER_CLOCK_WISE;
            }
            // On the rim, the whole controller is dragged along with the finger instead of the
            // knob turning alone.
            CalculateAngleByDelta(delta, canMoveX, canMoveY, rotateDirectionX, rotateDirectionY);
        }

        #region Angle Check
        // Unlike fixed mode, the angle here is read from the knob after it has moved.
        Vector2 knobPoint = mTransformKnob.localPosition;
        Vector2 deltaTmp = knobPoint - mPointControllerTmp;
        float angle = Mathf.Atan2(deltaTmp.y, deltaTmp.x);
        SetAngleResult(angle);
        if (mHandler != null)
        {
            mHandler.OnAngleChanged(mAngleRad);
        }
        #endregion
    }

    /// <summary>
    /// Finds the new angle in one of two ways: from the allowed-component point when any component
    /// points inward, or by turning around the rim otherwise, at the same rate as
    /// MoveKnobByAngleDelta. It then moves the knob by the full delta and puts the controller
    /// center just behind it on that angle, so circle and center trail the finger.
    /// </summary>
    void CalculateAngleByDelta(Vector2 delta, Misc.GameDirection directionCanMoveX,
        Misc.GameDirection directionCanMoveY, Misc.RotateDirection directionRotateX,
        Misc.RotateDirection directionRotateY)
    {
        bool isCanMoveX = false;
        bool isCanMoveY = false;
        Vector2 point = mTransformKnob.transform.localPosition;
        if ((delta.x > 0 && directionCanMoveX == Misc.GameDirection.RIGHT) ||
            (delta.x < 0 && directionCanMoveX == Misc.GameDirection.LEFT))
        {
            point.x += delta.x;
            isCanMoveX = true;
        }
        if ((delta.y > 0 && directionCanMoveY == Misc.GameDirection.UP) ||
            (delta.y < 0 && directionCanMoveY == Misc.GameDirection.DOWN))
        {
            point.y += delta.y;
            isCanMoveY = true;
        }
        bool isCombine = isCanMoveX || isCanMoveY;
        float angle = 0f;
        // The angle uses only the allowed components, although the knob then moves by the whole
        // delta.
        if (isCombine)
        {//Direction Point
            Vector2 deltaTmp = point - mPointControllerTmp;
            angle = Mathf.Atan2(deltaTmp.y, deltaTmp.x);
        }
        else
        {//Rotate
            float angleX = PIx05 / mDistConsume90 * Mathf.Abs(delta.x);
            float angleY = PIx05 / mDistConsume90 * Mathf.Abs(delta.y);
            if (directionRotateX == Misc.RotateDirection.CLOCK_WISE)
            {
                angleX *= -1f;
            }
            if (directionRotateY == Misc.RotateDirection.CLOCK_WISE)
            {
                angleY *= -1f;
            }

            float angleTmp = angleX + angleY;
            angle = mAngleRad + angleTmp;
        }

        //Move controller relactive to Knob
        Vector2 knobPoint = mTransformKnob.transform.localPosition;
        mTransformKnob.transform.localPosition = knobPoint + delta;
        // Radius minus 0.1 leaves the knob 54.5 from the new center, just inside the radius, so
        // the next step starts with a free move.
        float x = Mathf.Cos(angle) * (RADIUS_KNOB_MOVING - 0.1f);
        float y = Mathf.Sin(angle) * (RADIUS_KNOB_MOVING - 0.1f);
        mPointControllerTmp = (knobPoint + delta) - new Vector2(x, y);

        // This is the only drag path that moves the circle.
        mTransformCircle.localPosition = mPointControllerTmp;
    }


    #endregion
    #endregion

    #region IBeginDragHandler implementation

    public void OnBeginDrag(PointerEventData eventData)
    {

    }

    #endregion

    #region IEndDragHandler implementation

    public void OnEndDrag(PointerEventData eventData)
    {

    }

    #endregion
    /// <summary>
    /// FIXED_MODE is the zero value, which mMode holds until SetMode is called.
    /// </summary>
    public enum ControllerMode
    {
        FIXED_MODE,
        DYNAMIC_MODE,
        FOLLOW_FINGER_MODE,
        DPAD_MODE,
        NONE_MODE,
    }

    /// <summary>
    /// Pairs a circle sprite name with a knob sprite name; the constructor takes the circle name
    /// first.
    /// </summary>
    class SpriteController
    {
        public string mSpriteNameCircle;
        public string mSpriteNameKnob;
        public SpriteController(string spriteNameCircle, string spriteNameKnob)
        {
            this.mSpriteNameKnob = spriteNameKnob;
            this.mSpriteNameCircle = spriteNameCircle;
        }
    }

    /// <summary>
    /// Callbacks the panel sends its results to through mHandler.
    /// </summary>
    public interface IPanelControlerHanlder
    {
        void OnAngleChanged(float angleRad);//-PI -> 0 -> PI
        /// <summary>
        /// Sent on D-pad release and when the owning pointer lifts.
        /// </summary>
        void OnControllerRelease();
        /// <summary>
        /// Sent for any right-half touch while not in D-pad mode.
        /// </summary>
        void OnPlantBombClick();
        /// <summary>
        /// Gets the smoothed arrow angle every frame, possibly ANGLE_NONE.
        /// </summary>
        void SetAngleArrow(float rad);
    }
}
