// Stand-in for AmfData.CMixArray (AMF library): a list of values; the project's HEPostDataConvertor encodes it.
using System.Collections.Generic;

namespace AmfData
{
    public class CMixArray
    {
        private readonly List<object> m_Items;

        /// <summary>Holds size items, all null at first.</summary>
        public CMixArray(int size)
        {
            m_Items = new List<object>(size);
            for (int i = 0; i < size; i++)
            {
                m_Items.Add(null);
            }
        }

        public int Count
        {
            get { return m_Items.Count; }
        }

        /// <summary>Setting past the end grows the list (the gap is null).</summary>
        public object this[int index]
        {
            get { return m_Items[index]; }
            set
            {
                while (m_Items.Count <= index)
                {
                    m_Items.Add(null);
                }
                m_Items[index] = value;
            }
        }
    }
}
