using UnityEngine;

public class Car : MonoBehaviour
{
    #region 车的主要属性
    /// <summary>
	/// 汽车的四个车轮，分别是左前轮、右前轮、左后轮、右后轮
	/// Car's 4 motor wheels, respectively corresponding to the left front, right front, left back, right back
	/// </summary>
    public WheelCollider wfl;
    public WheelCollider wfr;
    public WheelCollider wbl;
    public WheelCollider wbr;

	/// <summary>
	/// 汽车的左右前灯
	/// Left and right head lights
	/// </summary>
    public Light rightLight;
    public Light leftLight;

	/// <summary>
	/// 汽车当前的刹车拉力
	/// Car's current braking torque
	/// </summary>
	public float nowCarBreakToque;

    /// <summary>
	/// 车的原地刹车拉力
	/// The car situ brake torque
	/// </summary>
	public float carBreakToque = 5f;
    #endregion
    /// <summary>
	/// 车子的最大转向角度					  
	/// Car's maximum steering angle
	/// </summary>
	public float maxSteer = 30f;
    /// <summary>
	/// 车子的最大马力
	/// Car's maximum motor force
	/// </summary>
	public float maxMoto = 10f;

	/// <summary>
	/// 汽车的发动机声音,用一个audiosource组件表示
	/// The car's motor sound, represented by a audiosource component
	/// </summary>
    public AudioSource motoSound;

	/// <summary>
	/// 碰撞点,约束车子左右翻滚的
	/// god point, constrain the car flop left and right
	/// </summary>
    public GameObject godPoint;

	/// <summary>
	/// 驾驶室视角
	/// cabin camera
	/// </summary>
	public Camera fistCamera;

	/// <summary>
	/// 重心
	/// center of mass
	/// </summary>
	public Vector3 targetMassCenter;

	/// <summary>
	/// 车的Transform
	/// </summary>
    private Transform mTransform;

	/// <summary>
	/// 上一帧车子的角度
	/// </summary>
    private Vector3 lastCarAngle;

	#region Runtime generic methods
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Awake ()
	{
		mTransform = this.gameObject.transform;
		// The engine sound starts silent at half pitch and loops.
		motoSound.volume = 0f;
		motoSound.pitch = 0.5f;
		motoSound.loop = true;
	}
	
	/// <summary>
	/// Use this for initialization after awake
	/// </summary>
	void Start ()
	{
		nowCarBreakToque = carBreakToque;
		// Seeds the heading held by LateUpdate before any steering happens.
		lastCarAngle = mTransform.localRotation.eulerAngles;
		// This is a Rigidbody-local offset, and it replaces the position Unity computes from the
		// colliders.
		GetComponent<Rigidbody>().centerOfMass = targetMassCenter;
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update ()
	{

	}

	/// <summary>
	/// Late the update.
	/// </summary>
	void LateUpdate ()
	{
		// 玩家没有转动车子时保持车子在水平方向上的朝向不变
		if (wfl.steerAngle == 0) {
			// Only yaw is held: pitch and roll are copied from the current rotation so the body
			// still tilts with the ground, while y keeps last frame's heading.
			lastCarAngle.x = mTransform.localRotation.eulerAngles.x;
			lastCarAngle.z = mTransform.localRotation.eulerAngles.z;
			mTransform.localRotation = Quaternion.Euler (lastCarAngle);
		} else {
			// While steering, the stored angle follows the car, so the heading pinned after the
			// wheel straightens is the new one, not the heading from before the turn.
			lastCarAngle = mTransform.localRotation.eulerAngles;
		}
	}
	#endregion





}
