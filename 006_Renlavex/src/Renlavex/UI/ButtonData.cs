using UnityEngine;
using UnityEngine.UI;

namespace Renlavex.UI
{
    /// <summary>
    /// One button of the item list or of the radial menu: a copy of the button prefab under the
    /// container, named as the entry. While hovered it shows its description and name in the
    /// given texts.
    /// </summary>
    public class ButtonData
    {
        public string name { get; }
        public GameObject gameObject { get; }
        /// <summary>
        /// A list entry's preview, rendered by the entity's focus camera.
        /// </summary>
        public RenderTexture render { get; }
        /// <summary>
        /// A menu action's icon; null when the game has no texture of that name.
        /// </summary>
        public Texture2D icon { get; }

        private readonly string description;
        private readonly Text descriptionText, nameText;
        private readonly RawImage preview;
        private readonly System.Action<ButtonData> leftClick, rightClick;

        /// <summary>
        /// A list entry; the preview image shows its render while it is hovered.
        /// </summary>
        public ButtonData(GameObject prefab, Transform container, System.Action<ButtonData> leftClick, System.Action<ButtonData> rightClick,
            string name, string description, Text descriptionText, Text nameText, RawImage preview)
            : this(prefab, container, leftClick, rightClick, name, description, descriptionText, nameText)
        {
            this.preview = preview;
            render = new RenderTexture(256, 256, 16);
            gameObject.GetComponent<RadialMenuButton>()?.Set(this);
        }

        /// <summary>
        /// A menu action with the icon of that name from the game's Resources.
        /// </summary>
        public ButtonData(GameObject prefab, Transform container, System.Action<ButtonData> leftClick, System.Action<ButtonData> rightClick,
            string name, string description, Text descriptionText, Text nameText, string icon)
            : this(prefab, container, leftClick, rightClick, name, description, descriptionText, nameText)
        {
            this.icon = Resources.Load<Texture2D>(icon);
            gameObject.GetComponent<RadialMenuButton>()?.Set(this);
        }

        private ButtonData(GameObject prefab, Transform container, System.Action<ButtonData> leftClick, System.Action<ButtonData> rightClick,
            string name, string description, Text descriptionText, Text nameText)
        {
            gameObject = GameObject.Instantiate(prefab, container);
            gameObject.name = this.name = name;
            this.description = description;
            this.descriptionText = descriptionText;
            this.nameText = nameText;
            this.leftClick = leftClick;
            this.rightClick = rightClick;
        }

        public void ShowDescription(bool show)
        {
            descriptionText.text = show ? description : "";
            nameText.text = show ? name : "";
            if (preview) preview.texture = show ? render : null;
        }

        public void LeftClick()
        {
            leftClick(this);
        }

        public void RightClick()
        {
            rightClick(this);
        }
    }
}
