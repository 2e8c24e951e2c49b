/*
 * Base for dialogs that fade in and out from the left and notify listeners. Subclasses override
 * OnShow, OnClose and OnUpdate; on show and close the hook runs before the serialized UnityEvent,
 * and OnUpdate runs only while the element is not hidden.
 */
using Gallenia.SimpleUiKit.Core.Simple_UI_Element;
using UnityEngine;
using UnityEngine.Events;

namespace Gallenia.SimpleUiKit.Core.Settings.Visual_Elements
{
    public abstract class Dialog : SimpleUiElement
    {
        [SerializeField] public UnityEvent onClose;
        [SerializeField] public UnityEvent onShow;
        
        private void Update()
        {
            if (IsHidden())
            {
                return;
            }
            
            OnUpdate();
        }
        
        public void Close()
        {
            FadeOutToLeft();
            OnClose();
            onClose.Invoke();
        }
        
        public void Show()
        {
            FadeInFromLeft();
            OnShow();
            onShow.Invoke();
        }
        
        protected virtual void OnClose()
        {
        }
        
        protected virtual void OnUpdate()
        {
        }

        protected virtual void OnShow()
        {
        }
    }
}
