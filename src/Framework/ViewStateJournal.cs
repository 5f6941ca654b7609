/*
 * Records changes to a collection (clears, removals, inserts, moves) as a compact string: records
 * are joined by '_' and their fields by '.'. SaveJournalState hands that string to view state, and
 * LoadJournalState replays it against an ObjectCollection. While replaying, _isLoading stops the
 * replayed changes from being recorded a second time. The loaded string is copied back into
 * Actions so the journal is still there at the next save. ViewStateSerializer round-trips a simple
 * object as its assembly-qualified type name plus a StateBag of its writable properties.
 */
using System;
using System.Linq;
using System.Collections;
using System.Text;
using System.ComponentModel;
using System.Web.UI;

namespace Infragistics.Web.UI.Framework
{

	#region ViewStateJournal
	public class ViewStateJournal
	{
		public const string PartialyCleared = "pc";
		public const string Cleared = "c";
		public const string Removed = "r";
		public const string Inserted = "t";
		public const string Moved = "m";

		#region Member Variables

		private StringBuilder _actions;
		private bool _isLoading;

		#endregion //Member Variables

		public ViewStateJournal()
		{
		}

		#region Properties

		#region Actions
		protected StringBuilder Actions
		{
			get
			{
				if (_actions == null)
				{
					_actions = new StringBuilder(20);
				}
				return _actions;
			}
		}
		#endregion

		#endregion

		#region Methods

		#region AddRecord
		/// <summary>
		/// A clear flag first empties the journal, because any earlier records are wiped by the
		/// clear on replay anyway. Example: an insert at index 3 with an object appends "t.3."
		/// followed by the object's type string.
		/// </summary>
		public virtual void AddRecord(int index, string Flag, ICollectionObject collectionObject)
		{
			if (!_isLoading)
			{
				if ( Flag == ViewStateJournal.Cleared || Flag == ViewStateJournal.PartialyCleared )
					this.Clear();

				if (Actions.Length > 0)
					Actions.Append('_');
				Actions.Append(Flag.ToString());
				Actions.Append('.');
				Actions.Append(index);
				if (collectionObject != null)	
				{
					Actions.Append('.');
					Actions.Append(collectionObject.GetObjectType());
				}
			}
		}
		#endregion //AddRecord

		#region AddMoveRecord
		/// <summary>
		/// Example: AddMoveRecord(2, 0) appends "m.2.0". On replay, a toIndex of -1 appends the
		/// object at the end instead of inserting it.
		/// </summary>
		public void AddMoveRecord(int fromIndex, int toIndex)
		{
			if (!_isLoading)
			{
				if (Actions.Length > 0)
					Actions.Append('_');
				Actions.Append(Moved);
				Actions.Append('.');
				Actions.Append(fromIndex);
				Actions.Append('.');
				Actions.Append(toIndex);
			}
		}
		#endregion //AddMoveRecord

		#region SaveJournalState
		public object SaveJournalState()
		{
			// Avoid storing an empty string
			if (this.IsEmpty())
				return null;

			return Actions.ToString();
		}
		#endregion //SaveJournalState

		#region LoadJournalState
		public void LoadJournalState(ObjectCollection objectCollection, string actions)
		{
			if (actions == null)
				return;

			// Don't record our actions while loading the state back.
			//
			_isLoading = true;
			this.Clear();
			this.Actions.Append(actions);

			// Each record splits into a flag, an index and an optional third field, which is the
			// object type for inserts and the target index for moves; "t.3.x_r.1" yields two
			// records.
			string[] loadActions = actions.Split('_');

			for (int i = 0, count = loadActions.Length; i < count; i++)
			{
				string action = loadActions[i];
				string[] units = action.Split('.');

				string flag = units[0];
				// A missing or unparsable index stays -1, and the remove case ignores -1.
				int index = -1;
				// An insert record without a third field passes "$" as its object type.
				string objectType = "$";
				if (units.Length > 1)
					try
					{
						index = System.Convert.ToInt32(units[1]);

					}
					catch (ArgumentException)
					{
					}
					catch (FormatException)
					{
					}

				switch (flag)
				{
					case ViewStateJournal.PartialyCleared:
						objectCollection.ClearList();
						break;
					case ViewStateJournal.Cleared:
						objectCollection.Clear();
						break;
					case ViewStateJournal.Removed:
						if (index >= 0 && index < objectCollection.Count)
							objectCollection.RemoveAt(index);
						break;
					case ViewStateJournal.Inserted:
						{
							if (units.Length > 2)
								objectType = units[2];

							ICollectionObject obj = this.CreateCollectionObject(objectCollection, units, objectType);

							// The new object starts tracking view state only after it has been
							// inserted into the collection.
							objectCollection.InternalInsert(index, obj);
							((IStateManager)obj).TrackViewState();
						}
						break;
					case ViewStateJournal.Moved:
						{
							// These parses have no try/catch, so a move record that lacks a field
							// or holds a non-numeric one throws.
							int from = System.Convert.ToInt32(units[1]);
							int to = System.Convert.ToInt32(units[2]);

							IList list = objectCollection;

							// A move to its own position is skipped.
							if (from < 0 || from > list.Count ||
								to < -1 || to > list.Count ||
								from == to)
								break;

							ICollectionObject obj = (ICollectionObject)list[from];
							list.RemoveAt(from);

							if (to > -1)
								list.Insert(to, obj);
							else
								list.Add(obj);
						}
						break;
					default:
						throw new InvalidOperationException(SR.GetString("LE_WrongViewStateFlagValue"));
				}
			}
			// Recording resumes only after every record has been replayed.
			_isLoading = false;
		}
		#endregion LoadJournalState

		#region CreateCollectionObject
		protected virtual ICollectionObject CreateCollectionObject(ObjectCollection objectCollection, string[] units, string objectType)
		{
			return objectCollection.CreateCollectionObject(objectType);
		}
		#endregion //CreateCollectionObject

		#region Reset
		/// <summary>
		/// Same effect as Clear, but reachable from inside the assembly.
		/// </summary>
		internal void Reset()
		{
			this.Actions.Clear();
		}
		#endregion //Reset

		#region Clear
		protected void Clear()
		{
			Actions.Length = 0;
		}
		#endregion //Clear

		#region IsEmpty
		public bool IsEmpty()
		{
			// Every real record is at least three characters long ("c.0"), so one character or
			// fewer counts as empty.
			return this.Actions.Length <= 1;
		}
		#endregion //IsEmpty

		#region IsLoading
		public bool IsLoading
		{
			get { return _isLoading; }
			set { _isLoading = value; }
		}
		#endregion //IsLoading

		#endregion
	}
	#endregion //ViewStateJournal

    public static class ViewStateSerializer 
    {
        public static object SerializeSimple(object obj) 
        {
            object state = null;

            if (null != obj) 
            {
                // Slot 0 holds the assembly-qualified type name; slot 1 holds the StateBag's saved
                // state.
                object[] states = new object[2];

                // Tracking is switched on before any values are set, so the bag marks them dirty
                // and SaveViewState includes them.
                StateBag b = new StateBag();

                ((IStateManager)b).TrackViewState();

                PropertyDescriptorCollection props = System.ComponentModel.TypeDescriptor.GetProperties(obj);

                foreach (PropertyDescriptor prop in props) 
                {
                    // Read-only properties are skipped because they could not be set back on
                    // deserialize.
                    if (prop.IsReadOnly)
                        continue;
                    b[prop.Name] = prop.GetValue(obj);
                }

                states[0] = obj.GetType().AssemblyQualifiedName;
                states[1] = ((IStateManager)b).SaveViewState();
                state = states;
            }

            return state;
        }

        public static object DeserializeSimple(object state) 
        {
            object newObj = null;
            // State that is not an object array gives null instead of an exception.
            if (null == state || !(state is object[]))
                return null; // Don't break just b/c we don't have any viewstate.

            object[] states = (object[])state;

            // Activator.CreateInstance needs a public parameterless constructor on the saved type.
            newObj = Activator.CreateInstance(System.Type.GetType(states[0] as string));

            StateBag b = new StateBag();
            ((IStateManager)b).TrackViewState();
            ((IStateManager)b).LoadViewState(states[1]);

            PropertyDescriptorCollection props = System.ComponentModel.TypeDescriptor.GetProperties(newObj);

            // Only the properties stored in the bag are restored, and each is found in the
            // descriptors by its name.
            foreach (string prop in b.Keys) 
            {
                if (props[prop].IsReadOnly)
                    continue;
                props[prop].SetValue(newObj, b[prop]);
            }

            return newObj;
        }
    }
}
