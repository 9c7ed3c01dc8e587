/*
 * Each LateUpdate places the camera behind the target at distance plus modify_distance, pitched by
 * modify_x and turned to the target's heading plus modify_y.
 */
using UnityEngine;

public class SmoothFollow_C : MonoBehaviour
{
    public static SmoothFollow_C instance;

    public Transform target;
    public float distance = 6f;

    public float modify_x;
    public float modify_y;
    public float modify_distance;

    void Awake()
    {
        instance = this;
    }

    void LateUpdate()
    {
        transform.rotation = Quaternion.Euler(modify_x, target.eulerAngles.y + modify_y, 0);
        transform.position = target.position - transform.rotation * Vector3.forward * (distance + modify_distance);
    }
}
