/*
 * Creates and drives objects through reflection. wr_getObject builds an instance of a type found
 * by name in the executing assembly and keeps both the instance and its type, while wr_runObject
 * keeps only a type and takes the target instance on each call. Each constructor runs the key
 * check first, and only when it returns true are the type and instance set; otherwise they stay
 * null and later member lookups fail. Method and field access swallow every exception, so null
 * comes back both for a failure and for a void method or a null field.
 */
using System;
using System.Reflection;

namespace welvaRen.Runtime
{
	/// <summary>
	/// Summary description for wr_getObject.
	/// </summary>
	public class wr_getObject
	{
		private object _obj;
		private Type _rType;
		private bool lAllow = false;

		public wr_getObject(string cClassName,string cAllowKey)
		{
			// The class name must include its namespace, because GetType on the assembly looks up
			// full names; an unknown name gives a null type, and CreateInstance then throws out of
			// the constructor.
			lAllow = new welvaRen.GalsalorCheck().Check(cAllowKey);
			if (lAllow)
			{
				_rType = Assembly.GetExecutingAssembly().GetType(cClassName);
				_obj = Activator.CreateInstance(_rType);
			}
		}

		public wr_getObject(string cClassName,object[] aPara,string cAllowKey)
		{
			lAllow = new welvaRen.GalsalorCheck().Check(cAllowKey);
			if (lAllow)
			{
				_rType = Assembly.GetExecutingAssembly().GetType(cClassName);
				_obj = Activator.CreateInstance(_rType,aPara);
			}
		}

		public object getObject()
		{
			return _obj;
		}

		public void setObject(object obj)
		{
			// A null object clears the instance but keeps the previous type.
			if (obj != null)
				_rType = obj.GetType();
			_obj = obj;
		} 
		
		public object runMethod(string cMethodName)
		{
			try
			{
				// GetMethod by name alone finds only public methods and throws when the name is
				// overloaded; that, a null type and any exception from the invoked method all end
				// in the catch.
				return _rType.GetMethod(cMethodName).Invoke(_obj,null);
			}
			catch
			{
				return null;
			}
		}

		public object runMethod(string cMethodName,object[] aPara)
		{
			try
			{
				return _rType.GetMethod(cMethodName).Invoke(_obj,aPara);
			}
			catch
			{
				return null;
			}
		}

		public object getField(string cFieldName)
		{
			try
			{
				return _rType.GetField(cFieldName).GetValue(_obj);
			}
			catch
			{
				return null;
			}
		}
		
		public void setField(string cFieldName,object oValue)
		{
			try
			{
				_rType.GetField(cFieldName).SetValue(_obj,oValue);
			}
			catch
			{
			}
		}
	}

	public class wr_runObject
	{
		public Type _rType;
		private bool lAllow = false;
		
		public wr_runObject(string cClassName,string cAllowKey)
		{
			lAllow = new welvaRen.GalsalorCheck().Check(cAllowKey);
			if (lAllow)
			{
				_rType = Assembly.GetExecutingAssembly().GetType(cClassName);
			}
		}

		public wr_runObject(object _obj,string cAllowKey)
		{
			lAllow = new welvaRen.GalsalorCheck().Check(cAllowKey);
			if (lAllow)
			{
				_rType = _obj.GetType();
			}
		}

		public Type getType()
		{
			return _rType;
		}

		public void setType(object _obj)
		{
			_rType = _obj.GetType();
		}

		public object runMethod(object _obj,string cMethodName)
		{
			try
			{
				return _rType.GetMethod(cMethodName).Invoke(_obj,null);
			}
			catch
			{
				return null;
			}
		}

		public object runMethod(object _obj,string cMethodName,object[] aPara)
		{
			try
			{
				return _rType.GetMethod(cMethodName).Invoke(_obj,aPara);
			}
			catch
			{
				return null;
			}
		}

		public object getField(object _obj,string cFieldName)
		{
			try
			{
				return _rType.GetField(cFieldName).GetValue(_obj);
			}
			catch
			{
				return null;
			}
		}
		
		public void setField(object _obj,string cFieldName,object oValue)
		{
			try
			{
				_rType.GetField(cFieldName).SetValue(_obj,oValue);
			}
			catch
			{
			}
		}
	}
}
