/*
 * Base for detail-page view models that edit a single model. SavedItem holds the last saved state,
 * and EditItem is set from JsonUtil.Clone of it. HasDataChanged compares the two with
 * JsonUtil.IsEqual, while IsDirty forces a change to be reported. UndoChanges sets EditItem from
 * SavedItem again, and ApplyDataChanges sets SavedItem from EditItem. Subclasses supply saving,
 * validation and the message for invalid data.
 */
using DORLALIA.Helpers.Utility;
using DORLALIA.Models.Base;

namespace DORLALIA.ViewModels.Base
{
    public abstract class BaseDetailPageViewModel<TModel> : BaseViewModel where TModel : BaseModel, new()
    {
        #region "Abtract Methods"

        public abstract Task<string> SaveData();

        public abstract bool IsDataValid();

        public abstract string GetInvalidDataMessage();

        #endregion

        #region "Properties"

        private bool _saveIconIsVisible = false;
        private bool _undoIconIsVisible = false;

        private bool _dataIsValid = true;
        private bool _isDirty = false;
        private bool _dataHasChanged = false;
        private bool _isEdit = false;

        private TModel _savedItem = default(TModel);
        private TModel _editItem = default(TModel);

        /// <summary>
        /// IsNew has no backing field; the IsEdit setter raises its change notification.
        /// </summary>
        public bool IsNew
        {
            get => !IsEdit;
        }

        public bool IsEdit
        {
            get => _isEdit;
            set
            {
                SetValue(ref _isEdit, value);
                OnPropertyChanged(nameof(IsNew));
            }
        }
        /// <summary>
        /// Setting either icon flag to true sets the other to false. Setting one to false leaves
        /// the other alone, and because the inner setter receives false, the two setters do not
        /// call each other in a loop.
        /// </summary>
        public bool SaveIconIsVisible
        {
            get => _saveIconIsVisible;
            set
            {
                SetValue(ref _saveIconIsVisible, value);
                if (SaveIconIsVisible)
                {
                    UndoIconIsVisible = false;
                }
            }
        }
        public bool UndoIconIsVisible
        {
            get => _undoIconIsVisible;
            set
            {
                SetValue(ref _undoIconIsVisible, value);
                if (UndoIconIsVisible)
                {
                    SaveIconIsVisible = false;
                }
            }
        }


        public bool DataIsValid
        {
            get => _dataIsValid;
            set => SetValue(ref _dataIsValid, value);
        }

        public bool IsDirty
        {
            get => _isDirty;
            set => SetValue(ref _isDirty, value);
        }

        public bool DataHasChanged
        {
            get => _dataHasChanged;
            set => SetValue(ref _dataHasChanged, value);
        }

        public TModel SavedItem
        {
            get => _savedItem;
            set => SetValue(ref _savedItem, value);
        }

        public TModel EditItem
        {
            get => _editItem;
            set => SetValue(ref _editItem, value);
        }

        #endregion


        /// <summary>
        /// This constructor assigns neither item, so SavedItem and EditItem stay null until a
        /// subclass sets them.
        /// </summary>
        public BaseDetailPageViewModel()
        {
        }

        /// <summary>
        /// With no entry item, a new TModel is created and the page is in new mode. With an item,
        /// that item becomes SavedItem and the page is in edit mode. Either way, EditItem is then
        /// set from JsonUtil.Clone of SavedItem.
        /// </summary>
        public BaseDetailPageViewModel(TModel entryItem = null)
        {
            if (entryItem == null)
            {
                SavedItem = new TModel();
                IsEdit = false;
            }
            else
            {
                IsEdit = true;
                SavedItem = entryItem;
            }

            EditItem = JsonUtil.Clone(SavedItem);
        }

        public virtual void UndoChanges()
        {
            EditItem = JsonUtil.Clone(SavedItem);
        }

        /// <summary>
        /// The default rich-text content is empty, and SetRichTextContent does nothing; subclasses
        /// override both.
        /// </summary>
        public virtual string GetRichTextContent()
        {
            return "";
        }

        public virtual void SetRichTextContent( string html)
        {
            
        }

        public virtual bool HasDataChanged()
        {
            // IsDirty makes the result true even when the two items compare equal.
            DataHasChanged = !JsonUtil.IsEqual(SavedItem, EditItem) || IsDirty;

            return DataHasChanged;
        }

        public virtual void ApplyDataChanges()
        {
            // The backing field is cleared directly, without going through the SavedItem property,
            // before SetValue stores JsonUtil.Clone of EditItem. IsDirty is reset so it no longer
            // forces HasDataChanged to true.
            _savedItem = default;
            IsDirty = false;
            SetValue(ref _savedItem, JsonUtil.Clone(EditItem));
        }
    }
}
