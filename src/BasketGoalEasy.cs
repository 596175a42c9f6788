/*
 * Goal that slides back and forth along local x between -3.5 and +3.5, moving 0.1 units per frame
 * whatever the frame time.
 */
using UnityEngine;

public class BasketGoalEasy : BasketGoal
{
    private float _moveSpeed = 0.1f;
    private float _moveLimitMin = -3.5f;
    private float _moveLimitMax = +3.5f;

    protected override void Move()
    {
        Vector3 position = transform.localPosition;
        
        position.x = Mathf.Clamp(position.x + _moveSpeed, _moveLimitMin, _moveLimitMax);

        // The step is computed in local space and converted to world space. The transform is then
        // restored so that the Rigidbody makes the move itself.
        Vector3 before = transform.position;
        transform.localPosition = position;
        Vector3 after = transform.position;

        transform.position = before;
        GetComponent<Rigidbody>().MovePosition(after);

        // Clamping lands exactly on a limit, so this equality test reverses direction; e.g. 3.45 +
        // 0.1 clamps to 3.5 and the speed becomes -0.1.
        if(position.x == _moveLimitMin || position.x == _moveLimitMax)
        {
            _moveSpeed *= -1;
        }
    }
}
