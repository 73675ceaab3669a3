using UnityEngine;

namespace Renlavex.Controls
{
    /// <summary>
    /// Walks a character over the ground at its speed, in a straight line: to a point (MoveTo) or
    /// by the keys (Move). Idle, with returnToPosition set, it walks back to returnPosition.
    /// </summary>
    public class CharacterControls : MonoBehaviour
    {
        [SerializeField]
        private float speed = 2;

        public bool returnToPosition;
        /// <summary>
        /// Null leaves the character wherever it stops.
        /// </summary>
        public Vector3? returnPosition;
        /// <summary>
        /// Called when the player moves the character with the keys, which interrupts a scripted
        /// walk.
        /// </summary>
        public System.Action onKeyboardInterrupted;

        private Vector3? destination;
        /// <summary>
        /// An obstacle stands still until it is sent somewhere.
        /// </summary>
        private bool obstacle;

        public float GetSpeed()
        {
            return speed;
        }

        public void Move(float x, float y)
        {
            onKeyboardInterrupted?.Invoke();
            MoveTo(transform.position + new Vector3(x, 0, y) * speed * Time.deltaTime);
        }

        public void MoveTo(Vector3 point)
        {
            obstacle = false;
            destination = point;
        }

        public void EnableNavMeshObstacle()
        {
            obstacle = true;
            destination = null;
        }

        public void DisableNavMeshObstacle()
        {
            obstacle = false;
        }

        void Update()
        {
            Vector3? target = destination ?? (returnToPosition ? returnPosition : null);
            if (obstacle || target == null) return;
            transform.position = Vector3.MoveTowards(transform.position, target.Value, speed * Time.deltaTime);
            if (transform.position == target.Value) destination = null;
        }
    }
}
