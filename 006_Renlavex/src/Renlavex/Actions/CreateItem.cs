/*
 * Creates a named item from a prefab looked up through PrefabManager, and fails when no prefab
 * comes back. The copy is banished straight after instantiation and then given the first argument
 * as its name.
 */
using UnityEngine;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    public class CreateItem : Action
    {
        public string name;
        public string prefab;
        public override string Name
        {
            get { return "CreateItem"; }
        }
        public override int ArgumentCount
        {
            get { return 2; }
        }
        public CreateItem(params string[] arguments) : base(arguments)
        {
            name = arguments[0];
            // The second argument is a prefab key, not the name of an object in the scene.
            prefab = arguments[1];
        }
        protected override void OnStart()
        {
            GameObject prefabObj;
            if ((prefabObj = PrefabManager.Get(prefab)) == null)
            {
                Fail();
                return;
            }
            Create(prefabObj);
            Succeed();
        }
        private void Create(GameObject prefabObj)
        {
            GameObject newGameObject = GameObject.Instantiate(prefabObj);
            newGameObject.Banish();
            newGameObject.name = name;
        }
    }
}
