/*
 * Keeps at most one child Selectable active at a time, tracked by _activeIndex, where -1 means
 * none. The list is gathered lazily from all children, inactive ones included. It can be rebuilt
 * with SearchForNewSelectables, or replaced with ClearSelectables and RegisterSelectable. Select
 * animates the previous entry out before selecting the new one; SelectImmediate switches without
 * deselecting. Next and previous step over entries that are not IsSelectable, and they do not wrap
 * around.
 */
namespace Gallenia.SimpleUiKit.Core.Select
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using Zenject;

    public class SingleSelect : MonoBehaviour
    {
        private List<Selectable> _selectables;

        /// <summary>
        /// -1 means nothing is selected; Start and SearchForNewSelectables reset it to that.
        /// </summary>
        private int _activeIndex;

        protected virtual void Start()
        {
            _activeIndex = -1;
            DeselectAllImmediate();
        }

        public void DeselectAll()
        {
            InitializeIfNecessary();
            _selectables.ForEach(s => s.Deselect());
        }

        public void DeselectAllImmediate()
        {
            InitializeIfNecessary();
            _selectables.ForEach(s => s.DeselectImmediate());
        }

        public void SelectFirstAvailable()
        {
            // No InitializeIfNecessary call here, so the list must already be filled, for example
            // by Start.
            for (int i = 0; i < _selectables.Count; i++)
            {
                if (_selectables[i].IsSelectable())
                {
                    Select(i);
                    break;
                }
            }
        }

        public void SelectImmediateFirstAvailable()
        {
            for (int i = 0; i < _selectables.Count; i++)
            {
                if (_selectables[i].IsSelectable())
                {
                    SelectImmediate(i);
                    break;
                }
            }
        }

        public void SelectPrevious()
        {
            // Returns -1 when nothing earlier is selectable. Select ignores -1, so the selection
            // stays where it is.
            int index = FindPreviousSelectableIndex();
            Select(index);
        }

        public void SelectNext()
        {
            int index = FindNextSelectableIndex();
            Select(index);
        }

        private int FindNextSelectableIndex()
        {
            // Example: with 4 entries, active index 1 and entry 2 not selectable, this returns 3.
            // From index 3 it returns -1. With nothing active the search starts at 0.
            for (int i = _activeIndex + 1; i < _selectables.Count; i++)
            {
                if (_selectables[i].IsSelectable())
                {
                    return i;
                }
            }

            return -1;
        }

        private int FindPreviousSelectableIndex()
        {
            for (int i = _activeIndex - 1; i >= 0; i--)
            {
                if (_selectables[i].IsSelectable())
                {
                    return i;
                }
            }
            return -1;
        }

        public void Select(int index, bool withSound = true)
        {
            InitializeIfNecessary();
            // Reselecting the active entry is a no-op, so no second Select call or sound happens.
            if (_activeIndex == index)
            {
                return;
            }

            if (index < 0 || index > _selectables.Count - 1)
            {
                return;
            }

            if (!_selectables[index].IsSelectable())
            {
                return;
            }

            if (_activeIndex >= 0)
            {
                // The old entry animates out before the new one is selected.
                _selectables[_activeIndex].Deselect();
            }

            _activeIndex = index;
            _selectables[_activeIndex].Select(withSound);
        }

        /// <summary>
        /// Unlike Select, this neither deselects the previous entry nor skips the active index.
        /// SaveSlots calls it only after SearchForNewSelectables has deselected everything.
        /// </summary>
        public void SelectImmediate(int index)
        {
            if (index < 0 || index > _selectables.Count - 1)
            {
                return;
            }

            if (!_selectables[index].IsSelectable())
            {
                return;
            }

            _activeIndex = index;
            _selectables[_activeIndex].SelectImmediate();
        }

        private void InitializeIfNecessary()
        {
            if (_selectables != null)
            {
                return;
            }

            // Inactive children are included, so an entry keeps its index when it is shown later.
            _selectables = GetComponentsInChildren<Selectable>(true).ToList();
        }

        public void SearchForNewSelectables()
        {
            _activeIndex = -1;
            _selectables = GetComponentsInChildren<Selectable>(true).ToList();
            DeselectAllImmediate();
        }

        protected int GetActiveIndex()
        {
            return _activeIndex;
        }

        protected int GetCount()
        {
            return _selectables.Count;
        }

        protected float GetActivePercentage()
        {
            // Position as a 0–1 fraction: 5 entries with index 2 give 2 / 4 = 0.5. With nothing
            // active the result is negative, for example -0.25.
            return _activeIndex / (_selectables.Count - 1f);
        }

        protected bool IsAtLastElement()
        {
            return GetActiveIndex() >= _selectables.Count - 1;
        }

        protected bool IsAtFirstElement()
        {
            // With nothing active (-1) this returns true.
            return GetActiveIndex() <= 0;
        }

        public void OnSelectedByMouse(string id)
        {
            // Every entry with a matching id is selected in turn, so among duplicates the last
            // selectable match stays selected.
            for (int i = 0; i < _selectables.Count; i++)
            {
                if (_selectables[i].GetId() == id)
                {
                    Select(i);
                }
            }
        }

        public void OnSelectedByMouse(int index)
        {
            Select(index);
        }

        public virtual void InvokeSelectable()
        {
            // Precondition: an entry must be active, because -1 is not a valid list position.
            _selectables[GetActiveIndex()].Invoke();
        }

        protected Selectable GetCurrent()
        {
            if (_activeIndex < 0)
            {
                return null;
            }

            return _selectables[GetActiveIndex()];
        }

        public void ClearSelectables()
        {
            // Replaces the list without resetting _activeIndex, so set a new selection after
            // registering.
            _selectables = new List<Selectable>();
        }

        public void RegisterSelectable(Selectable selectable)
        {
            // The same Selectable registered twice keeps a single entry.
            if (_selectables.Contains(selectable))
            {
                return;
            }

            _selectables.Add(selectable);
        }
    }
}
