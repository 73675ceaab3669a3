/*
 * Instantiates a place prefab under a given name and shifts each new place further along the x
 * axis so places sit apart. It then prefixes the names inside the place with the place's name.
 * GenerateNames walks the whole child hierarchy depth first: entities are renamed here, positions
 * receive the place name through their own UpdateName, and seat positions update themselves.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions
{
    public class CreatePlace : Action
    {
        public string name;
        public string prefab;
        public override string Name
        {
            get { return "CreatePlace"; }
        }
        public override int ArgumentCount { get { return 2; } }
        public CreatePlace(params string[] arguments) : base(arguments)
        {
            name = arguments[0];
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
        private void Create(GameObject prefab)
        {
            var newGameObject = GameObject.Instantiate(prefab);
            newGameObject.name = name;
            // locations starts at 1 and is shared by every CreatePlace, so the first place moves
            // 300 units, the second 600, and so on; Translate moves in the object's local space.
            newGameObject.transform.Translate(UNITS * locations++, 0, 0);
            GenerateNames(newGameObject, newGameObject.name);
        }
        private static int locations = 1;
        private const int UNITS = 300;
        private void GenerateNames(GameObject newGameObject, string place)
        {
            for (int i = 0; i < newGameObject.transform.childCount; i++)
            {
                var child = newGameObject.transform.GetChild(i);
                // The checks are exclusive, so a child that is an entity is not also treated as a
                // position, but every child is still recursed into.
                if (child.Entity())
                {
                    UpdateName(child.Entity(), place);
                }
                else if (child.Position())
                {
                    child.Position().UpdateName(place);
                }
                else if (child.GetComponent<SeatPosition>())
                {
                    child.GetComponent<SeatPosition>().UpdateName();
                }
                GenerateNames(child.gameObject, place);
            }
        }
        internal void UpdateName(Entity entity, string place)
        {
            // For place "Tavern" and entity "Door" the result is "Tavern.Door".
            entity.name = string.Format("{0}.{1}", place, entity.name);
        }
    }
}
