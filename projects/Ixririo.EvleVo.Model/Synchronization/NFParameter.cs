/*
 * Named parameter whose single stored value can be read raw or as a string or byte array, with
 * IsBinaryData kept as a separate flag set at construction.
 */
using System;
namespace Ixririo.EvleVo.Model.Synchronization
{
    /// <summary>
    /// 参数对象，返回值这里不对值进行解析，需要用户自行解析成指定类型
    /// </summary>
    public class NFParameter
    {
        private string _parameterName;
        private Object _parameterValue;
        private bool _isBinaryData;

        /// <summary>
        /// IsBinaryData is not updated when the value changes later, so setting
        /// ParameterValueBinaryData alone leaves the flag as it was.
        /// </summary>
        public bool IsBinaryData
        {
            get
            {
                return this._isBinaryData;
            }
            set
            {
                this._isBinaryData = value;
            }
        }

        /// <summary>
        /// All three value properties share _parameterValue; the typed getters use as, so the
        /// string view of a byte array returns null and vice versa, and setting any view replaces
        /// the value for all.
        /// </summary>
        public string ParameterValueString
        {
            get
            {
                return _parameterValue as string;
            }
            set
            {
                _parameterValue = value;
            }
        }

        public byte[] ParameterValueBinaryData
        {
            get
            {
                return _parameterValue as byte[];
            }
            set
            {
                _parameterValue = value;
            }
        }
        public object ParameterValue
        {
            get
            {
                return this._parameterValue;
            }
            set
            {
                this._parameterValue = value;
            }
        }

        public string ParameterName
        {
            get
            {
                return this._parameterName;
            }
            set
            {
                this._parameterName = value;
            }
        }

        /// <summary>
        /// A parameter whose value is binary data when it is a byte array.
        /// </summary>
        public NFParameter(string Name, Object Value)
            : this(Name, Value, Value is byte[])
        {
        }

        /// <summary>
        /// The two-argument constructor passes Value is byte[] as the flag, which is false for a
        /// null value.
        /// </summary>
        public NFParameter(string Name, Object Value, bool isBinaryData)
        {
            this._parameterName = Name;
            this.ParameterValue = Value;
            this.IsBinaryData = isBinaryData;
        }
    }
}
