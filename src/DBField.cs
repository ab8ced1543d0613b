using System;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    #region DBField and its subclasss

    /// <summary>
    /// DBField class.
    /// </summary>
    public class DBField
    {

        /// <summary>
        /// Ctor.
        /// </summary>
        public DBField(string fieldName, string fieldValue)
        {
            m_name = fieldName;
            // Assigning through the property runs validateValue, so an initial value it rejects
            // leaves m_value null.
            FieldValue = fieldValue;
        }

        /// <summary>
        /// Expose field name.
        /// </summary>
        public string FieldName
        {
            get { return m_name; }
        }

        /// <summary>
        /// Set/get field's value.
        /// </summary>
        public string FieldValue
        {
            get 
            { 
                return m_value; 
            }
            set
            {
                // A rejected value is dropped silently and the previous value stays.
                if (validateValue(value))
                {
                    m_value = value;
                }
            } 
        }

        /// <summary>
        /// Expose field's type.
        /// </summary>
        public Type FieldType
        {
            get { return m_type; }
        }

        /// <summary>
        /// Compare the field to check whether the fields are the same.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            bool bSame = false;

            DBField field = obj as DBField;
            // Equality covers name, value and type, so a Boolean field and a string field holding
            // "True" are not equal.
            if ((field != null) &&
                (field.FieldName == FieldName) &&
                (field.FieldValue == FieldValue) &&
                (field.FieldType == FieldType))
            {
                bSame = true;
            }

            return bSame;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Virtual copy.
        /// </summary>
        /// <returns></returns>
        public virtual DBField clone()
        {
            return new DBField(FieldName, FieldValue);
        }

        /// <summary>
        /// Check the new value to see if it's valid.
        /// </summary>
        /// <param name="newValue">new field value.</param>
        /// <returns></returns>
        public virtual bool validateValue(string newValue)
        {
            return true;
        }

        #region Data Member
        /// <summary>
        /// Data members.
        /// </summary>
        protected string m_name;

        protected string m_value;

        protected Type m_type = typeof(System.String);
        #endregion

    }

    /// <summary>
    /// Boolean field.
    /// </summary>
    public class DBBooleanField : DBField
    {
        public DBBooleanField(string fieldName, bool fieldValue)
            : base(fieldName, fieldValue.ToString())
        {
            m_type = typeof(System.Boolean);
        }

        /// <summary>
        /// virtual method clone.
        /// </summary>
        /// <returns></returns>
        public override DBField clone()
        {
            // Start from a known valid value, then copy the real one through the setter so it is
            // validated again.
            DBBooleanField newObj = new DBBooleanField(FieldName, false);
            if (newObj != null)
            {//Use the inherited FieldValue to avoid invalidate newVal, this may throw exception.
                newObj.FieldValue = FieldValue;
            }
            return newObj;
        }

        /// <summary>
        /// Check the new validity.
        /// </summary>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public override bool validateValue(string newValue)
        {
            try
            {
                // Accepts "true" or "false" in any case; null or any other text throws and is
                // reported as invalid.
                bool newVal = bool.Parse(newValue);// should throw if format is invalid.
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

    }

    /// <summary>
    /// Integer field.
    /// </summary>
    public class DBIntField : DBField
    {
        public DBIntField(string fieldName, int fieldValue, int iMin, int iMax)
            : base(fieldName, fieldValue.ToString())
        {
            m_iMax = iMax;
            m_iMin = iMin;
            m_type = typeof(System.Int32);
        }

        /// <summary>
        /// virtual method clone.
        /// </summary>
        /// <returns></returns>
        public override DBField clone()
        {
            // Min and max are carried over so the copy applies the same range.
            DBIntField newObj = new DBIntField(FieldName, 0, m_iMin, m_iMax);
            if (newObj != null)
            {//Use the inherited FieldValue to avoid invalidate newVal, this may throw exception.
                newObj.FieldValue = FieldValue;
            }
            return newObj;
        }

        /// <summary>
        /// Virtual mothod. Inherit from DBField.
        /// </summary>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public override bool validateValue(string newValue)
        {
            bool bValidated = true;

            // The range check runs only once m_type is Int32. During the base constructor m_type
            // is still String, so the initial value is stored without it.
            if (m_type == typeof(System.Int32))
            {
                try
                {
                    int newVal = Int32.Parse(newValue); // should throw if format is invalid.
                    // Bounds are inclusive: with min 0 and max 10, "10" passes and "11" fails.
                    // Non-numeric or overflowing text throws and counts as invalid.
                    if ((newVal < m_iMin) || (newVal > m_iMax))
                    {
                        bValidated = false;
                    }
                }
                catch (Exception)
                {
                    bValidated = false;
                }
            }
            return bValidated;
        }

        /// <summary>
        /// Min and Max Value.
        /// </summary>
        private int m_iMin = System.Int32.MinValue;
        private int m_iMax = System.Int32.MaxValue;
    }
    #endregion
}
