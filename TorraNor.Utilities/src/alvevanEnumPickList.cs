using System;
using System.Collections.Generic;

namespace TorraNor.Utilities
{
    /// <summary>
    /// A static list of enums that is type specific, unlike BindingList<T> that is not type specific.
    /// I made this because I was sick to death of creating object of type string to help banging PickLists to actual data values for enum types.. { T= somestringthatMightlooklike_myEnumItemNAme, Value=myEnumItemNAme}
    /// So now you can do { T= myEnumItemNAme, T2=somestringthatMightlooklike_myEnumItemNAme} in one object thats statically cast T and T2, without 'String' typecasts!
    /// </summary>
    /// <typeparam name="T">Any object type, probably an enum</typeparam>
    public class alvevanEnumPickList<T> : List<alvevanEnumPickListItem<T>>
    {
        public alvevanEnumPickListItem<T> Add(T value)
        {
            // Without a description, the value's ToString is used, so Text and Description start
            // out equal.
            alvevanEnumPickListItem<T> item = new alvevanEnumPickListItem<T>(value, value.ToString());
            base.Add(item);
            return item;
        }

        public alvevanEnumPickListItem<T> Add(T value, string description)
        {
            alvevanEnumPickListItem<T> item = new alvevanEnumPickListItem<T>(value, description);
            base.Add(item);
            return item;
        }

        public alvevanEnumPickListItem<T> FindByText(string text)
        {
            // Ordinal, case-insensitive match. It returns the first hit, so later items with the
            // same text are never found. Returns null when nothing matches.
            foreach (alvevanEnumPickListItem<T> i in this) if (i.Text.Equals(text, StringComparison.OrdinalIgnoreCase)) return i;
            return null;
        }

        public alvevanEnumPickListItem<T> FindByDescription(string description)
        {
            // An item whose Description is null throws NullReferenceException here.
            foreach (alvevanEnumPickListItem<T> i in this) if (i.Description.Equals(description, StringComparison.OrdinalIgnoreCase)) return i;
            return null;
        }

        public alvevanEnumPickListItem<T> FindByValue(T value)
        {
            // This compares ToString text rather than the values themselves. A null value throws
            // NullReferenceException.
            return FindByText(value.ToString());
        }

    }

    public class alvevanEnumPickListItem<T>
    {
        /// <summary>
        /// Items can be created only inside this assembly, normally through alvevanEnumPickList.Add.
        /// </summary>
        internal alvevanEnumPickListItem(T value, string description)
        {
            Value = value;
            Description = description;
        }

        private T val;
        public T Value
        {
            get { return val; }
            private set { val = value; }
        }

        public string Text
        {
            get { return Value.ToString(); }
        }

        private string desc;

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return desc; }
            set { desc = value; }
        }

        public override string ToString()
        {
            // Bound list controls without a DisplayMember show this text, while Text is recomputed
            // from Value on every read.
            return Description;
        }
    }
}
