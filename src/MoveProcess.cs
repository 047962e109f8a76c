/*
 * Eases the object's local position toward a target, one frame step per Move call, so callers call
 * Move on every frame. A new target restarts the timer from the current position, so a slide can
 * turn midway without a jump.
 */
using UnityEngine;

public class MoveProcess : MonoBehaviour
{
    /// <summary>
    /// A z of 1 matches no target passed in these files, so the first Move always starts a slide.
    /// </summary>
    private Vector3 startPos = new Vector3(0.0f, 0.0f, 1.0f);

    private Vector3 endPos = new Vector3(0.0f, 0.0f, 1.0f);

    private float moveTime;

    public void Move(Vector3 pos, float moveMaxTime, MoveFunction selectFunction)
    {
        float moveRate = 0.0f;

        if (endPos != pos) {
            moveTime = 0.0f;
            startPos = transform.localPosition;
            endPos = pos;
        }

        // Each step is capped at 1/60 s, the same cap the game clock uses.
        moveTime += Mathf.Min(Time.deltaTime, 1.0f / 60.0f);

        if (moveTime > moveMaxTime && moveMaxTime > 0.0f) {
            moveTime = moveMaxTime;
        }

        switch (selectFunction)
        {
            case MoveFunction.outSin:
                moveRate = OutSinMove(moveTime / moveMaxTime);
                break;

            case MoveFunction.outSin2:
                moveRate = OutSin2Move(moveTime / moveMaxTime);
                break;

            case MoveFunction.outExp:
                moveRate = OutExpMove(moveTime / moveMaxTime);
                break;

            case MoveFunction.inExp:
                moveRate = InExpMove(moveTime / moveMaxTime);
                break;

            case MoveFunction.outBack:
                moveRate = OutBackMove(moveTime / moveMaxTime);
                break;
        }

        transform.localPosition = startPos * (1.0f - moveRate) + endPos * moveRate;
    }

    public float OutSinMove(float t)
    {
        return Mathf.Sin(t * Mathf.PI / 2.0f);
    }

    public float OutSin2Move(float t)
    {
        return Mathf.Pow(Mathf.Sin(t * Mathf.PI / 2.0f), 0.5f);
    }

    /// <summary>
    /// OutExp reaches about 0.94 at t 0.5, while InExp reaches only about 0.06.
    /// </summary>
    public float OutExpMove(float t)
    {
        return (Mathf.Exp(-2.0f * Mathf.Exp(1.0f) * t) - 1.0f) / (Mathf.Exp(-2.0f * Mathf.Exp(1.0f)) - 1.0f);
    }

    public float InExpMove(float t)
    {
        return (Mathf.Exp(2.0f * Mathf.Exp(1.0f) * t) - 1.0f) / (Mathf.Exp(2.0f * Mathf.Exp(1.0f)) - 1.0f);
    }

    public float OutBackMove(float t)
    {
        // Rises to 1.25 at t 0.5, then settles back to 1, so the object overshoots the target.
        return 4.0f * Mathf.Pow(t, 3.0f) - 9.0f * Mathf.Pow(t, 2.0f) + 6.0f * t;
    }
}
