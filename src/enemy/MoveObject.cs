using UnityEngine;

namespace solrezo.enemy
{
    /// <summary>
    /// Walks its object toward the castle (down the screen) at moveSpeed world units per second
    /// while isMove is set. A speed given for a number of seconds (slow, stun) lasts that long,
    /// then the speed from before comes back; 0 seconds sets it until the next change.
    /// </summary>
    public class MoveObject : MonoBehaviour
    {
        public bool isMove;
        public float moveSpeed;
        [SerializeField] private Vector2 _direction = Vector2.down;
        private float _speedAfter;
        private float _restoreTime = -1f;

        public void SetMoveSpeed(float speed, float second)
        {
            if (second > 0)
            {
                if (_restoreTime < 0)
                {
                    _speedAfter = moveSpeed;
                }
                _restoreTime = Time.time + second;
            }
            else
            {
                _restoreTime = -1f;
            }
            moveSpeed = speed;
        }

        protected virtual void Update()
        {
            if (_restoreTime >= 0 && Time.time >= _restoreTime)
            {
                _restoreTime = -1f;
                moveSpeed = _speedAfter;
            }
            if (isMove)
            {
                transform.position += (Vector3)(_direction * moveSpeed * Time.deltaTime);
            }
        }
    }
}
