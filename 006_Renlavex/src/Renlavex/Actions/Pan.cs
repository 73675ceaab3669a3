/*
 * Eases the view from where the camera was to where the live camera now is, using a temporary
 * camera. OnStart copies the live camera's pose into a new "active" camera, switches the camera
 * mode to Focus, creates a disabled "second" camera, and hides the live camera's object. Each
 * update copies the live camera's pose into second and moves active towards it, succeeding once
 * the two are close. On success the live camera is reactivated and both temporary cameras are
 * destroyed.
 */
using UnityEngine;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class Pan : Action
    {
        private Camera active;
        private Camera second;

        /// <summary>
        /// Scales the time fed to the camera curve each frame; at 1 the curve is read at the
        /// frame's deltaTime.
        /// </summary>
        private float transitionSpeed = 1;

        public override string Name
        {
            get { return "Pan"; }
        }
        public override int ArgumentCount
        {
            get { return 0; }
        }

        public Pan() : base() { }
        
        protected override void OnStart()
        {
            var activeGameObject = new GameObject();
            activeGameObject.name = "active";
            active = activeGameObject.AddComponent<Camera>();
            active.transform.position = Controls.Camera.ActiveCamera.transform.position;
            active.transform.rotation = Controls.Camera.ActiveCamera.transform.rotation;
            active.fieldOfView = Controls.Camera.ActiveCamera.fieldOfView;
            Controls.Camera.Mode = Controls.Camera.CameraMode.Focus;
            var secondGameObject = new GameObject();
            secondGameObject.name = "second";
            second = secondGameObject.AddComponent<Camera>();
            second.enabled = false;
            second.transform.position = Controls.Camera.ActiveCamera.transform.position;
            second.transform.rotation = Controls.Camera.ActiveCamera.transform.rotation;
            second.fieldOfView = Controls.Camera.ActiveCamera.fieldOfView;
            Controls.Camera.ActiveCamera.gameObject.SetActive(false);
            activeGameObject.SetActive(true);

        }
        protected override void OnUpdate()
        {
            if (Status == Status.Running)
            {
                // The step depends only on the frame's deltaTime, not on elapsed time, so each
                // frame closes that fraction of the remaining gap; at 60 frames per second the
                // curve is read near 0.0167 every frame. LerpUnclamped lets a step above 1
                // overshoot.
                var step = Controls.Camera.Curve.Evaluate(Time.deltaTime * transitionSpeed);
                second.transform.position = Controls.Camera.ActiveCamera.transform.position;
                second.transform.rotation = Controls.Camera.ActiveCamera.transform.rotation;
                second.fieldOfView = Controls.Camera.ActiveCamera.fieldOfView;
                active.transform.position = Vector3.LerpUnclamped(active.transform.position, second.transform.position, step);
                // LerpAngle blends each Euler axis the shorter way round, so going from 350 to 10
                // degrees passes through 0 rather than 180.
                var eulerRotation = new Vector3(
                    Mathf.LerpAngle(active.transform.rotation.eulerAngles.x, second.transform.rotation.eulerAngles.x, step),
                    Mathf.LerpAngle(active.transform.rotation.eulerAngles.y, second.transform.rotation.eulerAngles.y, step),
                    Mathf.LerpAngle(active.transform.rotation.eulerAngles.z, second.transform.rotation.eulerAngles.z, step));
                active.transform.eulerAngles = eulerRotation;
                // Finishes once the position is within 0.01 and the rotation within 0.01 degrees of
                // the target.
                if (
                    (active.transform.position - second.transform.position).magnitude < 0.01f &&
                    Quaternion.Angle(active.transform.rotation, second.transform.rotation) < 0.01
                )
                    Succeed();
            }
        }

        /// <summary>
        /// The live camera takes over again and the two pan cameras go.
        /// </summary>
        protected override void OnSucceed()
        {
            Controls.Camera.ActiveCamera.gameObject.SetActive(true);
            Object.Destroy(active.gameObject);
            Object.Destroy(second.gameObject);
        }

        // A pan stopped after it succeeded has already handed the view back.
        protected override void OnStop() { if (active) OnSucceed(); }
    }
}
