using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Renlavex.Extensions {
    public class Equipmentizer : MonoBehaviour {
        public SkinnedMeshRenderer target;
        public CapsuleCollider[] BodyColliders;

        void OnValidate() {
            // Defaults to the first SkinnedMeshRenderer in this object or its children.
            if (!target) target = GetComponentInChildren<SkinnedMeshRenderer>();
        }

#if UNITY_EDITOR
        [CustomEditor(typeof(Equipmentizer))]
        public class ObjectBuilderEditor : Editor {
            public override void OnInspectorGUI() {
                DrawDefaultInspector();

                Equipmentizer script = (Equipmentizer)target;
                if (GUILayout.Button("Retarget Bones")) {
                    script.RetargetBones();
                }
            }
        }
#endif

        /// <summary>
        /// Order matters: missing bones must be copied onto the target skeleton before each skin's
        /// bones can be mapped onto it by name.
        /// </summary>
        public void RetargetBones() {
            if (!target) return;
            
            CombineSkeletons();
            MapBonesToTarget();
            DeleteUnusedBones();
        }

        private void DeleteUnusedBones() {
        }

        void MapBonesToTarget() {
            foreach (SkinnedMeshRenderer skin in GetComponentsInChildren<SkinnedMeshRenderer>()) {
                if (skin == target) continue; //don't remap target itself

                if (skin.rootBone != target.rootBone) {
                    //we don't have the same exact skeleton/rootBone, so get rid of it and reset it
                    skin.rootBone.gameObject.SetActive(false);
                    skin.rootBone = target.rootBone;
                }

                //now map each bone of the skin to target skeleton, aka bone.name = target.name
                Transform[] newBones = new Transform[skin.bones.Length];
                for (int i = 0; i < skin.bones.Length; ++i) {
                    GameObject bone = skin.bones[i].gameObject;
                    // Bones are matched by name only, so bone names must be unique within the
                    // target skeleton.
                    newBones[i] = target.rootBone.Find(bone.name, true);

                    //silly rootBone has a slightly different name than Bip01
                    if (!newBones[i] && bone.name == target.rootBone.name) newBones[i] = target.rootBone;
                     
                    Debug.Assert(newBones[i], "Unable to map bone \"" + bone.name + "\" to target skeleton.");
                }
                // Assigned as a whole array, because Unity applies bone changes only when the
                // array is set.
                skin.bones = newBones;
            }
        }

        void CombineSkeletons() {
            foreach (SkinnedMeshRenderer skin in GetComponentsInChildren<SkinnedMeshRenderer>()) {
                if (skin == target) continue;

                foreach (Transform bone in skin.bones)
                    if (!target.rootBone.Find(bone.name, true)) CopyBone(bone, skin.rootBone, target);
            }
        }

        /// <summary>
        /// Recreates bone under the matching parent on the target, first copying missing ancestors
        /// from the root downward.
        /// </summary>
        void CopyBone(Transform bone, Transform rootBone, SkinnedMeshRenderer to) {
            if (bone == rootBone) return;

            //can we attach it to our parent directly?
            if (bone.parent == rootBone) CopyBone(bone, to.rootBone);

            //does the parent exist on the target skeleton?
            else if (!to.rootBone.Find(bone.parent.name, true)) CopyBone(bone.parent, rootBone, to); //if not, recursively add it using good parenting

            // Runs even after the direct-parent branch. The two-argument overload skips the copy
            // when a child with that name already exists.
            CopyBone(bone, to.rootBone.Find(bone.parent.name, true));
        }

        void CopyBone(Transform bone, Transform newParent) {
            // Checks only the direct children of newParent, so a second copy of the same bone is
            // not made.
            if (newParent == null || newParent.Find(bone.name)) return;

            // Instantiate also clones the bone's whole subtree.
            GameObject newBone = Instantiate(bone.gameObject);
            newBone.name = bone.name;
            newBone.transform.SetParent(newParent);
            // World position and rotation are copied, so the bone keeps its place even when the
            // new parent's transform differs.
            newBone.transform.position = bone.position;
            newBone.transform.rotation = bone.rotation;
            newBone.transform.localScale = bone.localScale;
        }
    }
}
