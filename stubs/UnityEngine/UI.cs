// A plain stand-in for the Unity engine (UnityEngine.UI): the UI components as data with their events.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Text : UIBehaviour
    {
        public string text = string.Empty;
        public int fontSize = 80;
    }

    public class Image : UIBehaviour
    {
        public Sprite sprite;
    }

    public class Button : UIBehaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            onClick.Invoke();
        }
    }

    public class Toggle : UIBehaviour, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();

        private bool m_isOn;

        /// <summary>
        /// A change calls the listeners.
        /// </summary>
        public bool isOn
        {
            get { return m_isOn; }
            set
            {
                if (m_isOn != value)
                {
                    m_isOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            isOn = !isOn;
        }
    }

    public class InputField : UIBehaviour
    {
        public class SubmitEvent : UnityEvent<string> { }

        public string text = string.Empty;

        /// <summary>
        /// Called with the text when the user ends editing.
        /// </summary>
        public SubmitEvent onEndEdit = new SubmitEvent();
    }

    public class Dropdown : UIBehaviour, IPointerClickHandler
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        public class DropdownEvent : UnityEvent<int> { }

        public List<OptionData> options = new List<OptionData>();

        public DropdownEvent onValueChanged = new DropdownEvent();

        /// <summary>
        /// Shows the selected option's text.
        /// </summary>
        public Text captionText;

        /// <summary>
        /// The hidden list that Show copies: Viewport/Content/Item, whose child "Item Label" takes
        /// an option's text.
        /// </summary>
        public Transform template;

        private int m_value;

        /// <summary>
        /// The selected index; a change shows its caption and calls the listeners.
        /// </summary>
        public int value
        {
            get { return m_value; }
            set
            {
                int index = System.Math.Max(0, System.Math.Min(value, options.Count - 1));
                if (m_value != index)
                {
                    m_value = index;
                    RefreshShownValue();
                    onValueChanged.Invoke(index);
                }
            }
        }

        public void RefreshShownValue()
        {
            if (captionText != null && options.Count > 0)
            {
                captionText.text = options[m_value].text;
            }
        }

        /// <summary>
        /// Opens the list "Dropdown List": the template's item first, hidden, then one item a option.
        /// </summary>
        public void Show()
        {
            if (transform.Find("Dropdown List") != null)
            {
                return;
            }
            GameObject list = Instantiate(template.gameObject, transform);
            list.name = "Dropdown List";
            list.SetActive(true);
            Transform content = list.transform.Find("Viewport/Content");
            GameObject itemTemplate = content.GetChild(0).gameObject;
            itemTemplate.SetActive(false);
            for (int i = 0; i < options.Count; i++)
            {
                GameObject item = Instantiate(itemTemplate, content);
                item.name = "Item " + i + ": " + options[i].text;
                item.SetActive(true);
                item.transform.Find("Item Label").GetComponent<Text>().text = options[i].text;
            }
        }

        public void Hide()
        {
            Transform list = transform.Find("Dropdown List");
            if (list != null)
            {
                Destroy(list.gameObject);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            Show();
        }
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public Transform content;

        private bool dragging;

        public void OnBeginDrag(PointerEventData eventData)
        {
            dragging = true;
        }

        /// <summary>
        /// While dragging, the content follows the pointer up and down.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (dragging)
            {
                content.anchoredPosition = content.anchoredPosition + new Vector2(0, eventData.delta.y);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            dragging = false;
        }
    }
}
