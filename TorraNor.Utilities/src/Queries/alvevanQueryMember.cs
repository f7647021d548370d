using System.Collections.Generic;

namespace TorraNor.Utilities.Queries
{
    /// <summary>
    /// A named query parameter with a value, a role, and a tally of observed values.
    /// </summary>
    public class alvevanQueryMember
    {
        #region Interne Klassen
        /// <summary>
        /// Maps each observed value to its observation, keyed by the value string itself.
        /// </summary>
        public class MemberObservations : Dictionary<string, MemberObservations.MemberObservation>
        {
            #region Interne Klassen
            public class MemberObservation
            {
                private string _value;
                private int  _count;

                #region Konstruktor
                internal MemberObservation(string value, int count)
                {
                    _value = value;
                    _count = count;
                }
                #endregion

                #region Methoden
                /// <summary>
                /// Returns the new count so callers can read the running total directly.
                /// </summary>
                public int Increment(int increment)
                {
                    _count += increment;
                    return _count;
                }
                #endregion

                #region Properties
                public string Value
                {
                    get { return _value;}
                }

                public int Count
                {
                    get
                    {
                        return _count;
                    }
                    set
                    {
                        _count = value;
                    }
                }
                #endregion 
            }
            #endregion

            #region Konstruktor
            internal MemberObservations()
            {
            }
            #endregion

            #region Public Methoden
            public int Add(string value)
            {
                return Add(value, 1);
            }

            /// <summary>
            /// The count always equals the sum of increments added for that value, e.g. Add("x")
            /// twice and then Add("x", 3) gives 1, 2, then 5.
            /// </summary>
            public int Add(string value, int increment)
            {
                // The new entry starts at the increment itself, not at zero plus the increment, so
                // the first Add("x") already yields 1.
                if (ContainsKey(value))
                    this[value].Increment(increment);
                else
                    base.Add(value, new MemberObservation(value, increment));

                // Read back through the indexer so both branches return the stored total.
                return this[value].Count;
            }
            #endregion
        }
        #endregion

        #region Variablen
        private string _name;
        private string _value;
        /// <summary>
        /// A member built without an explicit role is treated as an And member.
        /// </summary>
        private alvevanQueryMemberRole _role = alvevanQueryMemberRole.And;
        private MemberObservations _observations = new MemberObservations();
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Erstellt ein neues Objekt  alvevanQueryMember mit zwei zwangsweise anzugebenden Parametern
        /// Der Name des Parameters und dessen Wert.
        /// </summary>
        /// <param name="name">Name des Parameters</param>
        /// <param name="value">Wert des Parameters</param>
        public alvevanQueryMember(string name, string value)
        {
            _name = name;
            _value = value;
        }

        /// <summary>
        /// Erstellt ein neues Objekt  alvevanQueryMember mit zwei zwangsweise anzugebenden Parametern
        /// Der Name des Parameters und dessen Wert.
        /// </summary>
        /// <param name="name">Name des Parameters</param>
        /// <param name="value">Wert des Parameters</param>
        /// <param name="role">Rollenzuweisung des Parameters</param>
        public alvevanQueryMember(string name, string value, alvevanQueryMemberRole role)
        {
            _name = name;
            _value = value;
            _role = role;
        }
        #endregion

        #region Eigenschaften

        /// <summary>
        /// Liefert den Namen des Parameters
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Verwaltet den Wert des Parameters.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

       /// <summary>
        /// Verwaltet die Zuordnung des Parameters.
        /// </summary>
        public alvevanQueryMemberRole Role
        {
            get { return _role; }
            set { _role = value; }
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Liefert ein Clone des aktuellen Objektes alvevanQueryMember
        /// </summary>
        /// <returns>Liefert ein Clone des aktuellen Objektes</returns>
        public alvevanQueryMember Clone()
        {
            // Only name, value and role are copied, so the clone starts with an empty Observations
            // set.
            return new alvevanQueryMember(_name, _value, _role);
        }

        public MemberObservations Observations
        {
            get { return _observations; }
        }
        #endregion
    }
}
