using Renlavex.Entities;
using Renlavex.UI;
using UnityEngine;

namespace Renlavex.Actions
{
    /// <summary>
    /// Shows the on-screen list with a preview of the target and a title, for example
    /// ShowList(DiningRoomTable, 'Items on the table'). Fails if the target is not found.
    /// </summary>
    [System.Serializable]
    public class ShowList : Action
    {
        public override string Name
        {
            get { return "ShowList"; }
        }
        public override int ArgumentCount
        {
            get { return 2; }
        }
        public ShowList(params string[] arguments) : base(arguments)
        {
        }
        protected override void OnStart()
        {
            GameObject target = Place.Find(Arguments[0]);
            if (target != null)
            {
                UIManager.list.Show(target, Arguments[1]);
                Succeed();
                return;
            }
            Fail();
        }

        /// <summary>
        /// Stopping reverses the action by hiding the list again.
        /// </summary>
        protected override void OnStop()
        {
            UIManager.list.Hide();
        }
    }
}
