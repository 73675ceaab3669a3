/*
 * Sets the camera mode from a word matched case-insensitively, because the constructor lowercases
 * the argument: "Track", "FOLLOW" and "focus" all work. Any other word logs an error, yet the
 * action still succeeds, so a surrounding sequence carries on.
 */
using UnityEngine;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class SetCameraMode : Action
    {
        private string target;
        public override string Name
        {
            get { return "SetCameraMode"; }
        }
        public override int ArgumentCount
        {
            get { return 1; }
        }
        public SetCameraMode(params string[] arguments) : base(arguments)
        {
            target = arguments[0].ToLower();
        }
        protected override void OnStart()
        {
            if (target == "track") Controls.Camera.Mode = Controls.Camera.CameraMode.Track;
            else if (target == "follow") Controls.Camera.Mode = Controls.Camera.CameraMode.Follow;
            else if (target == "focus") Controls.Camera.Mode = Controls.Camera.CameraMode.Focus;
            else
            {
                Debug.LogError("Invalid command: SetCameraMode(" + target + ")");
            }
            Succeed();
        }
    }
}
