using System;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// Web browser whose page elements are reached by id. Panels are the elements of class
    /// "panel"; at most one of them is open at a time. While no page is loaded, or when the id is
    /// not on the page, setters do nothing and getters return null, or false for a checkbox.
    /// </summary>
    public class ScriptableBrowser : WebBrowser
    {
        public delegate void ElementCallback(string id);

        /// <summary>
        /// Receives the id of every element subscribed with SubscribeClick.
        /// </summary>
        public ElementCallback ClickHandler;

        private HtmlElement GetElement(string id)
        {
            return Document == null ? null : Document.GetElementById(id);
        }

        private dynamic GetDom(string id)
        {
            HtmlElement element = GetElement(id);
            return element == null ? null : element.DomElement;
        }

        public void SubscribeClick(string id)
        {
            GetElement(id).Click += (sender, e) => ClickHandler(id);
        }

        /// <summary>
        /// An empty display value gives the element back the display that its tag and the style
        /// sheet give it.
        /// </summary>
        private static void SetDisplay(dynamic dom, bool visible)
        {
            if (dom != null)
            {
                dom.style.display = visible ? string.Empty : "none";
            }
        }

        public void ShowElement(string id)
        {
            SetDisplay(GetDom(id), true);
        }

        public void HideElement(string id)
        {
            SetDisplay(GetDom(id), false);
        }

        public void SetInnerText(string id, string text)
        {
            HtmlElement element = GetElement(id);
            if (element != null)
            {
                element.InnerText = text;
            }
        }

        public string GetInnerText(string id)
        {
            HtmlElement element = GetElement(id);
            return element == null ? null : element.InnerText;
        }

        public void SetInnerHtml(string id, string html)
        {
            HtmlElement element = GetElement(id);
            if (element != null)
            {
                element.InnerHtml = html;
            }
        }

        /// <summary>
        /// The value of an input, as a string.
        /// </summary>
        public object GetDomValue(string id)
        {
            dynamic dom = GetDom(id);
            return dom == null ? null : (string)dom.value;
        }

        public void SetDomValue(string id, object value)
        {
            dynamic dom = GetDom(id);
            if (dom != null)
            {
                dom.value = Convert.ToString(value);
            }
        }

        /// <summary>
        /// The checked state of a checkbox, as a bool.
        /// </summary>
        public object GetChecked(string id)
        {
            dynamic dom = GetDom(id);
            return dom != null && (bool)dom.@checked;
        }

        public void SetChecked(string id, bool value)
        {
            dynamic dom = GetDom(id);
            if (dom != null)
            {
                dom.@checked = value;
            }
        }

        /// <summary>
        /// The class name of an element.
        /// </summary>
        public string GetClassName(string id)
        {
            dynamic dom = GetDom(id);
            return dom == null ? null : (string)dom.className;
        }

        public void SetClassName(string id, string value)
        {
            dynamic dom = GetDom(id);
            if (dom != null)
            {
                dom.className = value;
            }
        }

        /// <summary>
        /// Opens the panel with the given id, closes all others and focuses the given input.
        /// With a null panel all panels close. Returns whether a panel is open.
        /// </summary>
        public bool SelectItem(string panel, string focus)
        {
            bool open = false;
            if (Document == null)
            {
                return open;
            }

            foreach (HtmlElement element in Document.All)
            {
                dynamic dom = element.DomElement;
                if ((string)dom.className == "panel")
                {
                    SetDisplay(dom, element.Id == panel);
                    open |= element.Id == panel;
                }
            }

            if (focus != null)
            {
                GetElement(focus).Focus();
            }

            return open;
        }
    }
}
