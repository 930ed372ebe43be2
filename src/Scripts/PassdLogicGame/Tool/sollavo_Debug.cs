/*
 * Turns any object into an XML-like string for display while debugging, by walking its public
 * fields and properties with reflection. GetObjXml resets the shared _PlainTypes list and wraps
 * the result. _GetObjXml and _ObjForeach write one tag per member, passing collections to
 * _ObjGenericType, Hashtable instances to _ObjHashtable, and other objects back to _ObjForeach, so
 * the nesting follows the object graph. Values whose exact type is in _PlainTypes are written as
 * escaped text. The text is passed through the calls as the _Info string, which each call appends
 * to and returns. Exceptions are caught at each level, so a member that cannot be read is left out
 * instead of failing the whole dump.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Galdalin.Util
{
    /// <summary>
    /// 顯示資訊
    /// </summary>
    public class sollavo_Debug
    {
        /// <summary>
        /// Static and shared by every call. _IsPlainType reads it, so until GetObjXml fills it the
        /// list is empty and nothing counts as plain.
        /// </summary>
        static ArrayList _PlainTypes = new ArrayList();//不應展開的類型

        #region 輸入:物件 輸出:物件之XML

        /// <summary>
        /// 輸入:物件 輸出:物件之XML
        /// </summary>
        /// <param name="_Obj">物件</param>
        /// <returns>回傳物件XML字串</returns>
        public static string GetObjXml(object _Obj)
        {
            // The list is rebuilt on every public call, which ensures it is ready before any walk
            // starts.
            _PlainTypes = _SetPlainTypes();
            // A null root is the only null handled before reflection runs; it returns a fixed tag.
            if (_Obj == null) return "<Null>空對象</Null>";
            else
            {
                string _ObjString = _GetObjXml(_Obj);
                // The dump is wrapped in an element named xml that carries the version and
                // encoding as attributes.
                return "<xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\">" + _ObjString + "</xml>";
            }
        }

        /// <summary>
        /// 輸入:物件 輸出:物件之XML
        /// </summary>
        /// <param name="_Obj">物件</param>
        /// <returns>回傳物件XML字串</returns>
        static string _GetObjXml(object _Obj)
        {
            bool _IsTypeInfo = false;
            // A root that is a plain value, collection, enum or Hashtable is written whole by
            // _ObjTypeInfo and wrapped in MainObject. Any other object gets a tag named after its
            // type.
            string _Info = _ObjTypeInfo(_Obj, "", new List<object>(), out _IsTypeInfo);
            if (_IsTypeInfo) return "<MainObject>" + _Info + "</MainObject>";
            else if (_Obj.GetType().ToString().Contains("System.Runtime")) return "<" + ((Type)_Obj).Name + ">" + _ObjForeach(_Obj, "", new List<object>()) + "</" + ((Type)_Obj).Name + ">";
            else return "<" + _Obj.GetType().Name + ">" + _ObjForeach(_Obj, "", new List<object>()) + "</" + _Obj.GetType().Name + ">";
        }

        /// <summary>
        /// 輸入:物件 輸出:物件之XML
        /// </summary>
        /// <param name="_Obj">物件</param>
        /// <param name="_Info">物件之XML</param>
        /// <param name="_ListObj">已解析過之物件集合</param>
        /// <returns>回傳物件之成員</returns>
        static string _ObjForeach(object _Obj, string _Info, List<object> _ListObj)
        {
            bool _IsTypeInfo = false;
            // _ObjTypeInfo first handles values that are written whole; when it reports that it
            // did so, this call ends without a reflection walk.
            _Info = _ObjTypeInfo(_Obj, _Info, _ListObj, out _IsTypeInfo);
            if (_IsTypeInfo) return _Info;

            Type ObjType = null;
            // Members of a Type are read with the Type object itself as the target. Instance
            // members then throw and are skipped, so only static members yield values.
            if (_Obj.GetType().ToString().Contains("System.Runtime")) ObjType = (Type)_Obj;
            else ObjType = _Obj.GetType();

            try
            {
                // GetMembers returns public members only. Only fields and properties are written;
                // methods and other member kinds are ignored.
                foreach (MemberInfo _MemberInfo in ObjType.GetMembers())
                {
                    if (_MemberInfo.MemberType == MemberTypes.Field)
                    {
                        FieldInfo _FieldInfo = (FieldInfo)_MemberInfo;

                        try
                        {
                            // A null field value makes _IsPlainType throw, and the catch below
                            // drops the field, so null fields leave no tag.
                            if (_IsPlainType(_FieldInfo.GetValue(_Obj)))
                                _Info += "<" + _MemberInfo.Name + ">" + _StrToXml(_FieldInfo.GetValue(_Obj).ToString()) + "</" + _MemberInfo.Name + ">\r\n";
                            else
                            {
                                // The checks run in this order: generic, array, enum, Hashtable,
                                // ArrayList, then nested object. A Dictionary counts as generic,
                                // so it is enumerated as KeyValuePair items, and each item is
                                // walked through its Key and Value properties.
                                if (_FieldInfo.GetValue(_Obj).GetType().IsGenericType)
                                {
                                    _Info += "<" + _MemberInfo.Name + " >\r\n";
                                    _Info = _ObjGenericType(_FieldInfo.GetValue(_Obj), _Info, _ListObj) + "\r\n";
                                    _Info += "</" + _MemberInfo.Name + ">\r\n";
                                }
                                else if (_FieldInfo.GetValue(_Obj).GetType().IsArray)
                                {
                                    _Info += "<" + _MemberInfo.Name + " >\r\n";
                                    _Info = _ObjGenericType(_FieldInfo.GetValue(_Obj), _Info, _ListObj) + "\r\n";
                                    _Info += "</" + _MemberInfo.Name + ">\r\n";
                                }
                                else if (_FieldInfo.GetValue(_Obj).GetType().IsEnum)
                                    _Info += "<" + _MemberInfo.Name + ">" + _StrToXml(_FieldInfo.GetValue(_Obj).ToString()) + "</" + _MemberInfo.Name + ">\r\n";
                                else if (_FieldInfo.GetValue(_Obj).GetType() == new Hashtable().GetType())
                                {
                                    _Info += "<" + _MemberInfo.Name + " >\r\n";
                                    _Info = _ObjHashtable(_FieldInfo.GetValue(_Obj), _Info, _ListObj) + "\r\n";
                                    _Info += "</" + _MemberInfo.Name + ">\r\n";
                                }
                                else if (_FieldInfo.GetValue(_Obj).GetType() == new ArrayList().GetType())
                                {
                                    _Info += "<" + _MemberInfo.Name + " >\r\n";
                                    _Info = _ObjGenericType(_FieldInfo.GetValue(_Obj), _Info, _ListObj);
                                    _Info += "</" + _MemberInfo.Name + ">\r\n";
                                }
                                else
                                {
                                    // Any other class or struct is walked recursively inside a tag
                                    // named after the field.
                                    _Info += "<" + _MemberInfo.Name + " >\r\n";
                                    _Info = _ObjForeach(_FieldInfo.GetValue(_Obj), _Info, _ListObj);
                                    _Info += "</" + _MemberInfo.Name + ">\r\n";
                                }
                            }
                        }
                        catch { }
                    }
                    else if (_MemberInfo.MemberType == MemberTypes.Property)
                    {
                        try
                        {
                            // GetProperty by name throws when several properties share that name,
                            // and invoking an indexer's getter with no arguments throws too. Both
                            // errors are swallowed, so such properties are skipped. The getter
                            // runs again for each check below, so it can be called several times
                            // per property.
                            MethodInfo _MethodInfo = ObjType.GetProperty(_MemberInfo.Name).GetGetMethod();

                            if (_IsPlainType(_MethodInfo.Invoke(_Obj, null)))
                                _Info += "<" + _MemberInfo.Name + ">" + _StrToXml(_MethodInfo.Invoke(_Obj, null).ToString()) + "</" + _MemberInfo.Name + ">\r\n";
                            else
                            {
                                if (_MethodInfo.Invoke(_Obj, null).GetType().IsGenericType)
                                {
                                    _Info += "<" + _MemberInfo.Name + ">\r\n";
                                    _Info = _ObjGenericType(_MethodInfo.Invoke(_Obj, null), _Info, _ListObj) + "\r\n";
                                    _Info += "</" + _MemberInfo.Name + ">\r\n";
                                }
                                else if (_MethodInfo.Invoke(_Obj, null).GetType().IsArray)
                                {
                                    _Info += "<" + _MemberInfo.Name + ">\r\n";
                                    _Info = _ObjGenericType(_MethodInfo.Invoke(_Obj, null), _Info, _ListObj) + "\r\n";
                                    _Info += "</" + _MemberInfo.Name + ">\r\n";
                                }
                                else if (_MethodInfo.Invoke(_Obj, null).GetType().IsEnum)
                                    _Info += "<" + _MemberInfo.Name + ">" + _StrToXml(_MethodInfo.Invoke(_Obj, null).ToString()) + "</" + _MemberInfo.Name + ">\r\n";
                                else if (_MethodInfo.Invoke(_Obj, null).GetType() == new Hashtable().GetType())
                                {
                                    _Info += "<" + _MemberInfo.Name + ">\r\n";
                                    _Info = _ObjHashtable(_MethodInfo.Invoke(_Obj, null), _Info, _ListObj) + "\r\n";
                                    _Info += "</" + _MemberInfo.Name + ">\r\n";
                                }
                                else if (_MethodInfo.Invoke(_Obj, null).GetType() == new ArrayList().GetType())
                                {
                                    _Info += "<" + _MemberInfo.Name + ">\r\n";
                                    _Info = _ObjGenericType(_MethodInfo.Invoke(_Obj, null), _Info, _ListObj);
                                    _Info += "</" + _MemberInfo.Name + ">\r\n";
                                }
                                else
                                {
                                    _Info += "<" + _MemberInfo.Name + ">\r\n";
                                    _Info = _ObjForeach(_MethodInfo.Invoke(_Obj, null), _Info, _ListObj);
                                    _Info += "</" + _MemberInfo.Name + ">\r\n";
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
            catch { }
            return _Info;
        }
        /// <summary>
        /// 輸入:物件 輸出:物件之XML
        /// </summary>
        /// <param name="_Obj">物件</param>
        /// <param name="_Info">物件之XML</param>
        /// <param name="_ListObj">已解析過之物件集合</param>
        /// <returns>回傳物件之類型</returns>
        static string _ObjTypeInfo(object _Obj, string _Info, List<object> _ListObj, out bool _IsTypeInfo)
        {
            _IsTypeInfo = false;
            // KeyValuePair values skip every check and return unmarked, so the caller walks them
            // by reflection and writes their Key and Value properties.
            if (_Obj.GetType().ToString().Contains("KeyValuePair")) return _Info;

            try
            {
                // Example: an int 5 appends "<object>5</object>" followed by a line break, and
                // sets _IsTypeInfo.
                if (_IsPlainType(_Obj))
                {
                    _IsTypeInfo = true;
                    _Info += "<object>" + _StrToXml(_Obj.ToString()) + "</object>\r\n";
                }
                else
                {
                    // A generic type that is not enumerable fails the cast in _ObjGenericType.
                    // That exception is caught there, leaving an empty object tag.
                    if (_Obj.GetType().IsGenericType)
                    {
                        _IsTypeInfo = true;
                        _Info += "<object>\r\n";
                        _Info = _ObjGenericType(_Obj, _Info, _ListObj) + "\r\n";
                        _Info += "</object>\r\n";
                    }
                    else if (_Obj.GetType().IsArray)
                    {
                        _IsTypeInfo = true;
                        _Info += "<object>\r\n";
                        _Info = _ObjGenericType(_Obj, _Info, _ListObj) + "\r\n";
                        _Info += "</object>\r\n";
                    }
                    else if (_Obj.GetType().IsEnum)
                    {
                        _IsTypeInfo = true;
                        _Info += "<object>" + _StrToXml(_Obj.ToString()) + "</object>\r\n";
                    }
                    else if (_Obj.GetType() == new Hashtable().GetType())
                    {
                        _IsTypeInfo = true;
                        _Info += "<object>\r\n";
                        _Info = _ObjHashtable(_Obj, _Info, _ListObj) + "\r\n";
                        _Info += "</object>\r\n";
                    }
                    else if (_Obj.GetType() == new ArrayList().GetType())
                    {
                        _IsTypeInfo = true;
                        _Info += "<object>\r\n";
                        _Info = _ObjGenericType(_Obj, _Info, _ListObj);
                        _Info += "</object>\r\n";
                    }
                }
            }
            catch { }

            //解析過一次的物件就不再解析
            if (_ListObjContains(_Obj, _ListObj))
            {
                // _ListObjContains returns false for any input, so the result depends only on the
                // checks above.
                _IsTypeInfo = true;
                return _Info;
            }

            return _Info;
        }

        /// <summary>
        /// 輸入:物件 輸出:物件之XML
        /// </summary>
        /// <param name="_Obj">物件</param>
        /// <param name="_Info">物件之XML</param>
        /// <param name="_ListObj">已解析過之物件集合</param>
        /// <returns>回傳泛型物件之成員</returns>
        static string _ObjGenericType(object _Obj, string _Info, List<object> _ListObj)
        {
            //解析過一次的物件就不再解析
            if (_ListObjContains(_Obj, _ListObj)) return _Info;

            try
            {
                // Each element is written as an item: a plain element as a tag named after its
                // type, any other element through _ObjForeach. For example, a List<int> holding 1
                // and 2 gives two items containing <Int32>1</Int32> and <Int32>2</Int32>. An
                // exception from any element, such as a null one, is caught outside the loop, so
                // the elements after it are not written.
                foreach (object _item in (IEnumerable)_Obj)
                {
                    if (_IsPlainType(_item))
                    {
                        _Info += "<item>\r\n";
                        _Info += "<" + _item.GetType().Name + ">" + _StrToXml(_item.ToString()) + "</" + _item.GetType().Name + ">\r\n";
                        _Info += "</item>\r\n";
                    }
                    else
                    {
                        _Info += "<item>\r\n";
                        _Info = _ObjForeach(_item, _Info, _ListObj) + "\r\n";
                        _Info += "</item>\r\n";
                    }
                }
            }
            catch { }
            return _Info;
        }
        /// <summary>
        /// 輸入:物件 輸出:物件之XML
        /// </summary>
        /// <param name="_Obj">物件</param>
        /// <param name="_Info">物件之XML</param>
        /// <param name="_ListObj">已解析過之物件集合</param>
        /// <returns>回傳哈希表物件之成員</returns>
        static string _ObjHashtable(object _Obj, string _Info, List<object> _ListObj)
        {
            //解析過一次的物件就不再解析
            if (_ListObjContains(_Obj, _ListObj)) return _Info;

            // Each key and its value are written in separate try blocks, so a key that fails does
            // not stop its value from being written. Keys and values carry their runtime type name
            // in a type attribute. A null value throws on GetType, so its values tag is left out.
            Hashtable _Obj1 = (Hashtable)_Obj;
            foreach (object _key in _Obj1.Keys)
            {
                _Info += "<item>\r\n";

                try
                {
                    _Info += "<key type=\"" + _key.GetType().Name + "\">";
                    if (_IsPlainType(_key)) _Info += _StrToXml(_key.ToString());
                    else _Info = _ObjForeach(_key, _Info, _ListObj) + "\r\n";
                    _Info += "</key>\r\n";
                }
                catch { }

                try
                {
                    object _value = _Obj1[_key];
                    _Info += "<values type=\"" + _value.GetType().Name + "\">";
                    if (_IsPlainType(_value)) _Info += _StrToXml(_value.ToString());
                    else _Info = _ObjForeach(_value, _Info, _ListObj) + "\r\n";
                    _Info += "</values>\r\n";
                }
                catch { }
                _Info += "</item>\r\n";
            }
            return _Info;
        }

        /// <summary>
        /// 輸入:物件 輸出:物件之XML
        /// </summary>
        /// <param name="_Obj">物件</param>
        /// <param name="_Info">物件之XML</param>
        /// <param name="_ListObj">已解析過之物件集合</param>
        /// <returns>回傳枚舉物件之成員</returns>
        static string _ObjEnum(object _Obj, string _Info, List<object> _ListObj)
        {
            //解析過一次的物件就不再解析
            if (_ListObjContains(_Obj, _ListObj)) return _Info;

            // Writes the names of every member the enum type declares, not only the current value,
            // as plain string items through _ObjGenericType.
            Array _New = Enum.GetNames(_Obj.GetType());
            return _ObjGenericType(_New, _Info, _ListObj);
        }

        /// <summary>
        /// 判斷物件是否存在記錄物件之集合內
        /// </summary>
        /// <param name="_Obj">物件</param>
        /// <param name="_ListObj">記錄物件之集合</param>
        /// <returns>回傳存在與否</returns>
        static bool _ListObjContains(object _Obj, List<object> _ListObj)
        {
            // Returns false for any input, so every caller goes on to write the object.
            return false;
        }
        /// <summary>
        ///確認是否為該物件類型
        /// </summary>
        /// <param name="_object"></param>
        /// <returns></returns>
        static bool _IsPlainType(object _object)
        {
            for (int i = 0; i < _PlainTypes.Count; i++)
            {
                // Only an exact runtime type match counts, so a subclass or any type not in the
                // list is treated as not plain. A null argument throws here, and callers catch
                // that.
                if (_object.GetType() == (Type)_PlainTypes[i]) return true;
            }
            return false;
        }

        /// <summary>
        /// 轉換字串 把標籤格式字元進行轉換成特定字元
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        static string _StrToXml(string str)
        {
            // The ampersand is replaced first so that the ampersands in entities added by the
            // later steps are not escaped again. Example: a<b&c becomes a&lt;b&amp;c.
            str = str.Replace("&", "&amp;");
            str = str.Replace("<", "&lt;");
            str = str.Replace(">", "&gt;");
            str = str.Replace("'", "&apos;");
            str = str.Replace("\"", "&quot;");
            return str;
        }
        /// <summary>
        /// 進行物件類型轉型判斷類型清單
        /// </summary>
        /// <returns></returns>
        static ArrayList _SetPlainTypes()
        {
            // Each entry is the runtime type of a converted value, covering int, byte, string,
            // bool, DateTime, char, decimal, double, the signed and unsigned integer widths, and
            // float. Int is added twice, which has no effect because the list is only searched.
            // Types outside the list, such as Guid, are walked by reflection instead.
            ArrayList _A = new ArrayList();
            int _B = 1;
            _A.Add(_B.GetType());
            _A.Add(Convert.ToByte(_B).GetType());
            _A.Add(Convert.ToString(_B).GetType());
            _A.Add(Convert.ToBoolean(_B).GetType());
            _A.Add(Convert.ToDateTime("2009-06-01").GetType());
            _A.Add(Convert.ToChar(_B).GetType());
            _A.Add(Convert.ToDecimal(_B).GetType());
            _A.Add(Convert.ToDouble(_B).GetType());
            _A.Add(Convert.ToInt16(_B).GetType());
            _A.Add(Convert.ToInt32(_B).GetType());
            _A.Add(Convert.ToInt64(_B).GetType());
            _A.Add(Convert.ToSByte(_B).GetType());
            _A.Add(Convert.ToSingle(_B).GetType());
            _A.Add(Convert.ToUInt16(_B).GetType());
            _A.Add(Convert.ToUInt32(_B).GetType());
            _A.Add(Convert.ToUInt64(_B).GetType());
            return _A;
        }
        #endregion
    }
}
