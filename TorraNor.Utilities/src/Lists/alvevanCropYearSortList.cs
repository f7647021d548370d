/*
 * Keeps a list that sorts itself by the text of one public property of its items, read through
 * reflection, or by each item's ToString when no property is set. SortProperty resolves and stores
 * the getter; Sort hands that getter to the nested Comparer, which puts numeric texts first in
 * descending order and compares the rest as strings.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace TorraNor.Utilities.Lists {
    public class alvevanCropYearSortList<T> : List<T> {
        /// <summary>
        /// Set and cleared together with _sortMethodInfo, so the name always matches the stored
        /// getter.
        /// </summary>
        private string _sortPropertyName = string.Empty;
        private MethodInfo _sortMethodInfo = null;

        private class Comparer : IComparer<T> {
            private MethodInfo _sortMethodInfo = null;
            public Comparer(MethodInfo sortMethodInfo) {
                _sortMethodInfo = sortMethodInfo;
            }

            public int Compare(T x, T y) {
                int retVal = 0;
                string xValue, yValue;
                if (_sortMethodInfo != null) {
                    // The getter's return value is turned into text, so numbers, dates and strings
                    // are all compared as strings or parsed numbers.
                    xValue = _sortMethodInfo.Invoke(x, null).ToString();
                    yValue = _sortMethodInfo.Invoke(y, null).ToString();
                } else {
                    xValue = x.ToString();
                    yValue = y.ToString();
                }

                // If either text is empty, no number parsing is tried and a plain string
                // comparison decides.
                if (string.IsNullOrEmpty(xValue) || string.IsNullOrEmpty(yValue)) retVal = string.Compare(xValue, yValue);
                else {
                    double xCompareValue, yCompareValue;
                    //determine what type the value is, and do the appropriate comparison
                    bool xSuccess = double.TryParse(xValue, out xCompareValue);
                    bool ySuccess = double.TryParse(yValue, out yCompareValue);
                    // Both numeric sorts descending: x "2019", y "2021" gives 2021.CompareTo(2019)
                    // = 1, so 2021 comes first. If only one side parses, that side sorts before
                    // the other.
                    if (xSuccess && ySuccess) {
                        retVal = yCompareValue.CompareTo(xCompareValue);
                    }
                    else if (!xSuccess && !ySuccess) {
                        //compare as a string
                        retVal = string.Compare(xValue, yValue);
                    }
                    else if (xSuccess) retVal = -1;
                    else if (ySuccess) retVal = 1;
                }

                return retVal;
            }
        }

        public alvevanCropYearSortList() {
        }
        public alvevanCropYearSortList(IEnumerable<T> collection) : base(collection) {
        }
        public alvevanCropYearSortList(int capacity) : base(capacity) {
        }

        public alvevanCropYearSortList(string sortProperty) { SortProperty = sortProperty; }
        public alvevanCropYearSortList(IEnumerable<T> collection, string sortProperty) : base(collection) { SortProperty = sortProperty; }
        public alvevanCropYearSortList(int capacity, string sortProperty) : base(capacity) { SortProperty = sortProperty; }

        public string SortProperty {
            get { return _sortPropertyName; }
            set {
                // Clearing first means a null or empty value only resets the sort, and a failed
                // lookup also drops the earlier property.
                ClearSortProperty();
                if (!string.IsNullOrEmpty(value)) {
                    PropertyInfo pi = null;
                    MethodInfo mi = null;
                    Exception ex = null;
                    try {
                        // GetProperty returns null for an unknown name, so the next call throws;
                        // that exception becomes the inner exception below.
                        pi = typeof(T).GetProperty(value);
                        // Passing false accepts only a public getter.
                        mi = pi.GetGetMethod(false);
                    } catch (Exception ex1) {
                        ex = ex1;
                        pi = null;
                        mi = null;
                    }
                    if (mi == null) {
                        string msg = string.Format("Class {0} does not have a public {1} get property.", typeof(T).Name, value);
                        throw new MissingMethodException(msg, ex);
                    }
                    _sortPropertyName = value;
                    _sortMethodInfo = mi;
                }
            }
        }

        public void ClearSortProperty() {
            _sortPropertyName = string.Empty;
            _sortMethodInfo = null;
        }

        public void Sort() {
            // With no property set, the comparer falls back to each item's ToString.
            Sort(new Comparer(_sortMethodInfo));
        }
        public void Sort(string sortProperty) {
            // An empty name clears the property, so this sorts by ToString.
            SortProperty = sortProperty;
            Sort();
        }
    }
}
