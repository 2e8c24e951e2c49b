/*
 * Runs the selection visuals, sound and hooks for one UI element and reports pointer hover or
 * press to the nearest SingleSelect among its parents. The ISelectEffect components on the same
 * GameObject are gathered on first use and driven together by the four select and deselect calls.
 * An animated Select also plays the configured sound through SoundAccess, then calls the OnSelect
 * hook. Subclasses can change the id, whether the element is selectable, whether hover or click
 * selects it, and what Invoke does.
 */
using System.Collections.Generic;
using System.Linq;
using Gallenia.SimpleAudioSolution.Access;
using Gallenia.SimpleUiKit.Core.Select.Effects;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Gallenia.SimpleUiKit.Core.Select
{
    public class Selectable : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler
    {
        /// <summary>
        /// A null, empty or whitespace key makes Select skip the sound.
        /// </summary>
        [SerializeField]
        private string selectSoundKey;
        
        /// <summary>
        /// Stays null until the first select or deselect call, and is filled once from
        /// GetComponents.
        /// </summary>
        private List<ISelectEffect> _selectEffects;

        /// <summary>
        /// Because the list is only filled while null, effect components added after the first call
        /// are never picked up.
        /// </summary>
        private void InitializeIfNecessary()
        {
            if (_selectEffects != null) return;
            _selectEffects = GetComponents<ISelectEffect>().ToList();
        }

        /// <summary>
        /// The default id is the sibling index as text: the third child of its parent gives "2".
        /// SingleSelect receives this value from the pointer handlers.
        /// </summary>
        public virtual string GetId()
        {
            return transform.GetSiblingIndex().ToString();
        }

        /// <summary>
        /// Order is effects, then sound, then OnSelect. When IsSelectable is false, no effect,
        /// sound or hook runs.
        /// </summary>
        public void Select(bool withSound = true)
        {
            if (!IsSelectable()) return;
            InitializeIfNecessary();
            
            _selectEffects.ForEach(s => s.Select());
            if (withSound && !string.IsNullOrWhiteSpace(selectSoundKey))
                SoundAccess.GetInstance().PlayOneShot2D(selectSoundKey);
            OnSelect();
        }

        /// <summary>
        /// Same as Select but calls the effects' immediate variant, plays no sound and calls
        /// OnSelectImmediate instead of OnSelect.
        /// </summary>
        public void SelectImmediate()
        {
            if (!IsSelectable()) return;
            InitializeIfNecessary();
            
            _selectEffects.ForEach(s => s.SelectImmediate());
            OnSelectImmediate();
        }

        /// <summary>
        /// Unlike the select calls there is no IsSelectable check, so an inactive element still
        /// resets its effects.
        /// </summary>
        public void Deselect()
        {
            InitializeIfNecessary();
            
            _selectEffects.ForEach(s => s.Deselect());
        }

        public void DeselectImmediate()
        {
            InitializeIfNecessary();
            
            _selectEffects.ForEach(s => s.DeselectImmediate());
        }

        public virtual bool IsSelectable()
        {
            // Unity's bool conversion makes this false for a destroyed object; activeSelf reads
            // only this object's own flag, not its parents'.
            return gameObject && gameObject.activeSelf;
        }

        public void Invoke()
        {
            OnInvoke();
        }

        protected virtual void OnInvoke()
        {
        }

        protected virtual void OnSelect()
        {
        }

        protected virtual void OnSelectImmediate()
        {
        }

        /// <summary>
        /// By default hovering selects and pressing does not; subclasses override these two to swap
        /// or combine the triggers.
        /// </summary>
        protected virtual bool SelectOnHover()
        {
            return true;
        }

        protected virtual bool SelectOnClick()
        {
            return false;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!SelectOnHover()) return;
            // Selection goes through the parent SingleSelect rather than calling Select here, so
            // the group decides what gets selected.
            GetComponentInParent<SingleSelect>().OnSelectedByMouse(GetId());
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!SelectOnClick()) return;
            GetComponentInParent<SingleSelect>().OnSelectedByMouse(GetId());
        }
    }
}
