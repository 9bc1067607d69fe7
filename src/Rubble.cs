/*
 * One piece of debris that stays hidden and outside physics until ShowRabbleOnPosition places it,
 * resets its motion and animation, and switches it on for two seconds. Update then counts the time
 * down and hides it again, so the same object can be shown many times.
 */
using UnityEngine;

public class Rubble : MonoBehaviour
{
    private float timeLeft;
    SpriteRenderer sr;
    Rigidbody2D rb;
    Animator animatorRubble;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();
        animatorRubble = GetComponent<Animator>();

        Init();
    }
    void Update()
    {
        // Once the timer reaches zero, the renderer and physics stay off every frame until the
        // next show restarts the timer.
        if(timeLeft > 0.0f)
            timeLeft -= Time.deltaTime;
        else
        {
            sr.enabled = false;
            rb.simulated = false;
            timeLeft = 0.0f;
        }
    }

    // init
    private void Init()
    {
        sr.enabled = false;
        rb.simulated = false;
        timeLeft = 2.0f;
    }

    // reset rigidbody
    private void ResetRigidBody2D(Vector2 pos)
    {
        rb.velocity = new Vector2(0.0f,0.0f);
        rb.angularVelocity = 0.0f;
        transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f)); //reset rotation
        transform.position = pos;
    }

    // show rubble on position
    public void ShowRabbleOnPosition(Vector2 pos, Vector2 scale)
    {
        animatorRubble.Rebind();

        ResetRigidBody2D(pos);
        sr.size = scale;

        transform.localPosition = pos;
        sr.enabled = true;
        rb.simulated = true;
        timeLeft = 2.0f;
    }
}
