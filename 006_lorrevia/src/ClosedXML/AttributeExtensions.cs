/*
 * Reflection helpers written as extension methods. They read a member's custom attributes,
 * including inherited ones, and test whether any are present. They also pull the MethodInfo out of
 * a lambda whose body is a single method call. HasAttribute is built on GetAttributes.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Linq.Expressions;

namespace ClosedXML
{
	/// <summary>
	/// アトリビュート拡張ヘルパー
	/// </summary>
	[ComVisible( true )]
	public static class AttributeExtensions
	{
		/// <summary>
		/// 指定されたメンバ情報に定義されている、指定されたカスタム属性の配列を返します
		/// </summary>
		public static  TAttribute[]  GetAttributes<TAttribute>( this  MemberInfo  member ) where TAttribute : Attribute
		{
			// Because inherit is true, attributes on base declarations are included. A member with
			// no match yields an empty array, not null.
			return (TAttribute[])(member.GetCustomAttributes( typeof(TAttribute) , inherit:true ) );
		}

		///<summary>
		///メソッド呼び出しへの参照MethodInfoを取得します。
		///例：オブジェクト => オブジェクト．GetMethod</summary>
		public static  MethodInfo  GetMethod<T>( this  T  instance , Expression<Func<T,object>> methodSelector )
		{
			// The body must itself be a method call. For a method returning a value type, the
			// conversion to object wraps the call in a Convert node, and this cast then throws
			// InvalidCastException. The instance argument only serves to infer T.
			return ((MethodCallExpression)methodSelector.Body).Method;
		}

		///<summary>
		///メソッド呼び出しへの参照MethodInfoを取得します。
		///例：オブジェクト => オブジェクト．GetMethod</summary>
		public static  MethodInfo  GetMethod<T>( this  T  instance , Expression<Action<T>> methodSelector )
		{
			return ((MethodCallExpression)methodSelector.Body).Method;
		}

		/// <summary>
		/// 指定されたメンバ情報に対して指定されたカスタム属性が定義されているかどうかを示します
		/// </summary>
		public static  bool  HasAttribute<TAttribute>( this  MemberInfo  member ) where TAttribute : Attribute
		{
			// This is true as soon as one matching attribute exists, inherited ones included.
			return (GetAttributes<TAttribute>(member).Any());
		}
	}
}
