/*
 * Each frame, moves its object along its own right and forward axes as the joystick steers.
 */
using UnityEngine;

public class PlayerExample : MonoBehaviour {
    public float moveSpeed;
    public Joystick joystick;

    /// <summary>
    /// Because the vector is normalized, any nonzero tilt gives the full moveSpeed.
    /// </summary>
    private void Update()
    {
        //Handle Movement
        Vector3 _MoveVector = transform.right * joystick.Horizontal + transform.forward * joystick.Vertical;

        //move player
        transform.Translate(_MoveVector.normalized * moveSpeed * Time.deltaTime);
    }
}
