// Stand-in for Unity Standard Assets' CharacterMotor (C# port CharacterMotorCS, with this project's onLadder and GetisMovingForAnimationController): walks its CharacterController by input, gravity and jumping.
using System;
using UnityEngine;

public class CharacterMotorJumping
{
    public bool enabled = true;
}

[RequireComponent(typeof(CharacterController))]
public class CharacterMotorCS : MonoBehaviour
{
    [SerializeField] float speed = 6f;
    [SerializeField] float gravity = 20f;
    [SerializeField] float maxFallSpeed = 20f;
    [SerializeField] float jumpHeight = 1.5f;

    Vector3 velocity;
    bool lastJump;
    float jumpPressedAt = -10f;
    CharacterController controller;

    public bool canControl { get; set; } = true;
    public bool grounded { get; set; } = true;
    public bool inputJump { get; set; }
    public Vector3 inputMoveDirection { get; set; }
    public CharacterMotorJumping jumping { get; set; } = new CharacterMotorJumping();
    public bool onLadder { get; set; }

    internal override void EngineCloned(Func<object, object> remap)
    {
        jumping = new CharacterMotorJumping { enabled = jumping.enabled };
    }

    public bool GetisMovingForAnimationController()
    {
        return new Vector3(velocity.x, 0f, velocity.z).sqrMagnitude > 0.01f;
    }

    void Update()
    {
        if (inputJump && !lastJump) jumpPressedAt = Time.time;
        lastJump = inputJump;
        if (controller == null) controller = GetComponent<CharacterController>();
        // On a ladder the input controller moves the body itself.
        if (controller == null || onLadder)
        {
            velocity = Vector3.zero;
            return;
        }
        float dt = Time.deltaTime;
        // Horizontal velocity jumps straight to the input direction times one speed, with no
        // acceleration and the same top speed in every direction. The Standard Assets
        // CharacterMotor instead accelerates toward the wanted velocity and has separate forward,
        // sideways and backward top speeds.
        Vector3 move = canControl ? inputMoveDirection * speed : Vector3.zero;
        velocity.x = move.x;
        velocity.z = move.z;
        if (grounded && canControl && jumping.enabled && Time.time - jumpPressedAt < 0.2f)
        {
            velocity.y = MathF.Sqrt(2f * jumpHeight * gravity);
            jumpPressedAt = -10f;
            grounded = false;
        }
        velocity.y = MathF.Max(velocity.y - gravity * dt, -maxFallSpeed);
        var flags = controller.Move(velocity * dt);
        grounded = controller.isGrounded;
        if (grounded && velocity.y < 0f || (flags & CollisionFlags.Above) != 0 && velocity.y > 0f) velocity.y = 0f;
    }
}
