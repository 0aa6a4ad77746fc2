/*
 * Ball contact callbacks, implemented here by GoalBox and IncrediblePoint.
 */
using UnityEngine;

public interface ICollideObject
{
    void CollisionEnter (BallScript ball);

    void TriggerEnter (BallScript ball);
}
