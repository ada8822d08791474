using System;

namespace Zalvitec.Common.DTO
{
	/// <summary>
	/// A data transfer object used to return result from a method and the state of the result.
	/// </summary>
	[Serializable]
	public class ResultDTO <T>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ResultDTO&lt;T&gt;"/> class.
		/// </summary>
		public ResultDTO()
		{
			// With no status attached, HadError starts false.
			Result = default(T);
			ConnectionStatus = null;
		}

		/// <summary>
		/// True if <see cref="ConnectionStatus"/> is set to a value.
		/// </summary>
		public bool HadError
		{
			get
			{
				// Any attached ConnectionStatus counts as an error, even one whose own Status is
				// Ok. This differs from ConnectionStatusDTO.HadError.
				if (ConnectionStatus != null)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// The result of the operation.
		/// </summary>
		public T Result { get; set; }

		/// <summary>
		/// The <see cref="ConnectionStatusDTO"/> status of the operation.  
		/// If no errors and the object returned is info about a connection then the connection is valid.
		/// </summary>
		public ConnectionStatusDTO ConnectionStatus { get; set; }

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public static ResultDTO <T> Create()
		{
			// Result is default(T): null for reference types, 0 for int, false for bool.
			return new ResultDTO <T>();
		}
	}

	/// <summary>
	/// A concrete implementation of <see cref="ResultDTO&lt;T&gt;"/> where the <see cref="ResultDTO&lt;T&gt;.Result"/> is of type <see cref="bool"/>.
	/// </summary>
	[Serializable]
	public class BoolResultDTO : ResultDTO <bool>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BoolResultDTO"/> class.
		/// </summary>
		/// <param name="initialResult">The initial result.</param>
		public BoolResultDTO(bool initialResult)
		{
			Result = initialResult;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BoolResultDTO"/> class.
		/// <para>Sets <see cref="ResultDTO&lt;T&gt;.Result"/> to false.</para>
		/// </summary>
		public BoolResultDTO() : this(false)
		{}
	}

	/// <summary>
	/// A concrete implementation of <see cref="ResultDTO&lt;T&gt;"/> where the <see cref="ResultDTO&lt;T&gt;.Result"/> is of type <see cref="string"/>.
	/// </summary>
	[Serializable]
	public class StringResultDTO : ResultDTO<string>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StringResultDTO"/> class.
		/// </summary>
		/// <param name="initialResult">The initial result.</param>
		public StringResultDTO(string initialResult)
		{
			Result = initialResult;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="StringResultDTO"/> class.
		/// <para>Sets <see cref="P:ResultDTO&lt;String&gt;.Result"/> to null.</para>
		/// </summary>
		public StringResultDTO() : this((string)null)
		{}
	}

	/// <summary>
	/// A concrete implementation of <see cref="ResultDTO&lt;T&gt;"/> where the <see cref="ResultDTO&lt;T&gt;.Result"/> is of type <see cref="int"/>.
	/// </summary>
	[Serializable]
	public class IntResultDTO : ResultDTO<int>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="IntResultDTO"/> class.
		/// </summary>
		/// <param name="initialResult">The initial result.</param>
		public IntResultDTO(int initialResult)
		{
			Result = initialResult;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="IntResultDTO"/> class.
		/// <para>Sets <see cref="ResultDTO&lt;T&gt;.Result"/> to 0.</para>
		/// </summary>
		public IntResultDTO() : this(0)
		{}
	}

	/// <summary>
	/// A concrete implementation of <see cref="ResultDTO&lt;T&gt;"/> where the <see cref="ResultDTO&lt;T&gt;.Result"/> is of type <see cref="object"/>.
	/// </summary>
	[Serializable]
	public class ObjectResultDTO : ResultDTO<object>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectResultDTO"/> class.
		/// </summary>
		/// <param name="initialResult">The initial result.</param>
		public ObjectResultDTO(object initialResult)
		{
			// The parameterless constructor passes 0, so Result holds a boxed integer 0, not null.
			// ErrorMessage does not affect HadError.
			Result = initialResult;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectResultDTO"/> class.
		/// <para>Sets <see cref="ResultDTO&lt;T&gt;.Result"/> to object representation of integer 0.</para>
		/// </summary>
		public ObjectResultDTO() : this(0)
		{}

		/// <summary>
		/// Gets or sets the error message.
		/// </summary>
		/// <value>The error message.</value>
		public string ErrorMessage { get; set; }
	}

	/// <summary>
	/// Creator of result DTO's.
	/// </summary>
	public static class ResultFactory
	{
		/// <summary>
		/// Creates a new instance of <see cref="BoolResultDTO"/>.
		/// </summary>
		public static BoolResultDTO CreateBoolResult()
		{
			// Each factory method returns a new instance; nothing is cached or shared.
			return new BoolResultDTO();
		}

		/// <summary>
		/// Creates a new instance of <see cref="BoolResultDTO"/>.
		/// </summary>
		/// <param name="initialResult">The initial result.</param>
		public static BoolResultDTO CreateBoolResult(bool initialResult)
		{
			return new BoolResultDTO(initialResult);
		}

		/// <summary>
		/// Creates a new instance of <see cref="StringResultDTO"/>.
		/// </summary>
		public static StringResultDTO CreateStringResult()
		{
			return new StringResultDTO();
		}

		/// <summary>
		/// Creates a new instance of <see cref="StringResultDTO"/>.
		/// </summary>
		/// <param name="initialResult">The initial result.</param>
		public static StringResultDTO CreateStringResult(string initialResult)
		{
			return new StringResultDTO(initialResult);
		}

		/// <summary>
		/// Creates a new instance of <see cref="IntResultDTO"/>.
		/// </summary>
		public static IntResultDTO CreateIntResult()
		{
			return new IntResultDTO();
		}

		/// <summary>
		/// Creates a new instance of <see cref="IntResultDTO"/>.
		/// </summary>
		/// <param name="initialResult">The initial result.</param>
		public static IntResultDTO CreateIntResult(int initialResult)
		{
			return new IntResultDTO(initialResult);
		}

		/// <summary>
		/// Creates a new instance of <see cref="ObjectResultDTO"/>.
		/// </summary>
		public static ObjectResultDTO CreateObjectResult()
		{
			// Result starts as a boxed 0, not null, unlike CreateStringResult.
			return new ObjectResultDTO();
		}

		/// <summary>
		/// Creates a new instance of <see cref="ObjectResultDTO"/>.
		/// </summary>
		/// <param name="initialResult">The initial result.</param>
		public static ObjectResultDTO CreateObjectResult(object initialResult)
		{
			return new ObjectResultDTO(initialResult);
		}
	}
}
