/*
 * Models one node in a tree of sources: a name, a parent link, lists of subgroups and sources, an
 * optional client object, and an attribute table created on first use. Clear detaches the node and
 * clears each subgroup before emptying its own lists, so clearing a root empties the whole tree
 * below it. The constructor keeps the lists it is given, and SubGroups and SourceList return those
 * same lists, so outside changes show up in the counts and the indexer.
 */
using System;
using System.Collections;

namespace Velneto.RetailPlatform.Input.Grouping
{
	public class GenericGroup : IGroupInfo2
	{
		protected string _name="";
		protected IGroupInfo _parent=null;
	    protected ArrayList _groups=null;
		protected ArrayList _sources=null;
		protected Hashtable _trampAttributes=null; //each GenericGroup may be tagged with attributes supported by the grouping algorithm being used
		protected object _clientObj = null; //each GenericGroup may be tagged with a client object

		public GenericGroup(string name, IGroupInfo parent, ArrayList sourceCollAsc, ArrayList groupsAsc) 
		{
			_name = name;
			_parent = parent;
			// A null list becomes a new empty one, so the counts, the indexer and Clear never meet
			// null.
			_sources = (sourceCollAsc == null)? new ArrayList() : sourceCollAsc;
			_groups = (groupsAsc == null)? new ArrayList() : groupsAsc;
		}

		#region IGroupInfo2 Methods

		public virtual void Clear()
		{
			_parent=null;
			_sources.Clear();
			foreach(IGroupInfo gi in _groups)
			{
				gi.Clear();
			}
			_groups.Clear();
			if (_trampAttributes != null)
				_trampAttributes.Clear();
			_clientObj = null;
		}

		#endregion //IGroupInfo2 Methods

		#region IGroupInfo Methods

		public virtual string Name
		{
			get
			{
				return _name;
			}
		}

		public virtual IGroupInfo Parent
		{
			get
			{
				return _parent;
			}
		}

		public virtual int NumberOfSubGroups
		{
			get
			{
				return _groups.Count;
			}
		}

		public virtual ArrayList SubGroups
		{
			get
			{
				return _groups;
			}
		}

		public virtual int	NumberOfSources
		{
			get
			{
				return _sources.Count;
			}
		}

		public virtual ArrayList SourceList
		{
			get
			{
				return _sources;
			}
		}

		public virtual ISource this[int index]
		{
			get
			{
				// With 3 sources, an index of 3 or -1 throws here, and the message gives both the
				// count and the index.
				if (index < 0 || index >= _sources.Count)
				{
					throw new IndexOutOfRangeException("Number of sources is " + _sources.Count + " but indexer specified was " + index);
				}

				return (ISource)_sources[index];
			}
		}
		
		public object ClientObj
		{
			get
			{
				return _clientObj;
			}
			set
			{
				_clientObj = value;
			}
		}

		//name is one of the keys supported by the algorithm, will return null if not found or if there are no attributes
		public object GetTrampAttribute(string name)
		{
			if (_trampAttributes == null)
				return null;

			// A missing key and a key stored with a null value both come back as null.
			if (!_trampAttributes.ContainsKey(name))
				return null;

			return _trampAttributes[name];
		}

		public void SetTrampAttribute(string name, object val)
		{
			if (_trampAttributes == null)
				_trampAttributes = new Hashtable();

			_trampAttributes[name] = val;
		}

		#endregion //IGroupInfo Methods
	}
}
