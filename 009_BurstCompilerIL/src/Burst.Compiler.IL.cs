using System;
using System.Collections.Generic;


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// A log message delegate.
	/// </summary>
	/// <param name="diagnosticId">The diagnostic identifier .</param>
	/// <param name="messageArgs">The message arguments.</param>
	public delegate void LogMessageDelegate(Unity.Burst.DiagnosticId diagnosticId, params object[] messageArgs);
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// Type of a log message.
	/// </summary>
	public enum LogMessageType
	{
		/// <summary>
		/// Information message
		/// </summary>
		Info = 0,

		/// <summary>
		/// Warning message
		/// </summary>
		Warning = 1,

		/// <summary>
		/// Error message
		/// </summary>
		Error = 2,

		/// <summary>
		/// Debug message
		/// </summary>
		Debug = 3,
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// A log message with location delegate.
	/// </summary>
	/// <param name="diagnosticId">The diagnostic identifier .</param>
	/// <param name="location">The location.</param>
	/// <param name="messageArgs">The message arguments.</param>
	public delegate void LogMessageWithSourceLocationDelegate(Unity.Burst.DiagnosticId diagnosticId, SourceLocation? location, params object[] messageArgs);
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// A profile delegate begin/end
	/// </summary>
	/// <param name="markerName">Name of the marker.</param>
	/// <param name="metadataName">Optional metadata name used by the profiler.</param>
	/// <param name="metadataValue">Optional metadata value used by the profiler.</param>
	public delegate void ProfileBeginDelegate(string markerName, string metadataName = null, string metadataValue = null);
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// A profile delegate begin/end
	/// </summary>
	/// <param name="markerName">Name of the marker.</param>
	public delegate void ProfileEndDelegate(string markerName);
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// A 16-bit value kept as its raw bits in one ushort; no arithmetic is defined here.
	/// </summary>
	internal struct internalf16
	{
#pragma warning disable 169
		/// <summary>
		/// Never read or written in this struct, which is why warning 169 is turned off around it;
		/// it only gives the struct its 2-byte size.
		/// </summary>
		private ushort val;
#pragma warning restore 169
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL.Aot
{
	/// <summary>
	/// Type of output from the linker
	/// </summary>
	public enum AotLinkOutputType
	{
		/// <summary>
		/// Produce an object file
		/// </summary>
		ObjectFile,

		/// <summary>
		/// Produce a static library or dynamic library
		/// </summary>
		Library,

		/// <summary>
		/// Produce debug symbols
		/// </summary>
		DebugSymbols,

		/// <summary>
		/// The file is currently in the cache
		/// </summary>
		FromCache
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL.Aot
{
	/// <summary>
	/// Type of path for linker
	/// </summary>
	public enum AotLinkOutputPathType
	{
		/// <summary>
		/// Path to a file
		/// </summary>
		File,

		/// <summary>
		/// Path to a directory
		/// </summary>
		Directory
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL.Aot
{
	/// <summary>
	/// Xbox AOT linker implementation
	/// </summary>
	/// <seealso cref="Burst.Compiler.IL.Aot.AotNativeLinkVisualStudio" />
	internal sealed class AotNativeLinkXbox : AotNativeLinkVisualStudio
	{
		/// <summary>
		/// Returning null gives this linker no library subset, while GetLinkerArguments still names
		/// its own libraries explicitly.
		/// </summary>
		protected override string LibSubset => null;

		/// <summary>
		/// The hint names the toolchain and SDK this linker relies on, so a failed link can point
		/// to what needs installing.
		/// </summary>
		public override string GetErrorHint()
		{
			return "Visual Studio (installable via Add Component in the Unity Installer) & the C++ build tools for Visual Studio, along with the Windows 10 SDK";
		}

		/// <summary>
		/// Extends the base Visual Studio linker arguments for this target; the inputs and outputs
		/// are passed unchanged to the base implementation.
		/// </summary>
		protected override Helpers.CommandLineArguments GetLinkerArguments(Backend.TargetCpu targetCpu, List<string> inputFiles, string outputFile, bool enableDebugInfo)
		{
			// The base arguments come first so the additions below are appended after them and
			// extend the base command line rather than replace it.
			var args = base.GetLinkerArguments(targetCpu, inputFiles, outputFile, enableDebugInfo);
			// /NODEFAULTLIB drops every default library the inputs name, so nothing is linked
			// implicitly; each library the output needs must be listed after it. Removing one of
			// the following entries leaves its symbols unresolved at link time.
			args.Add("/NODEFAULTLIB");
			// kernel32, user32 and shell32 supply the system imports; with default libraries off
			// they have to be named here.
			args.Add("kernel32.lib");
			args.Add("user32.lib");
			args.Add("shell32.lib");
			// The static CRT trio (libcmt, libucrt, libvcruntime) is named together; linking only
			// some of them leaves runtime symbols unresolved, and mixing in the DLL import forms
			// would clash with these static ones.
			args.Add("libcmt.lib");
			args.Add("libucrt.lib");
			args.Add("libvcruntime.lib");
			// The same argument object from the base call is returned, now with the extra
			// libraries appended at its end.
			return args;
		}
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// Processor interface for IL processing. See <see cref="ILVisitor"/>
	/// </summary>
	public interface IProcessor
	{
		/// <summary>
		/// Called when the jobs compilation is initialized.
		/// </summary>
		void Initialize();
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// Processor interface (used with a <see cref="ILVisitor"/>) to handle method <see cref="ILInitObject"/> visits.
	/// </summary>
	public interface IProcessorInitObject : IProcessor
	{
		/// <summary>
		/// Returns true when this processor has handled the init-object instruction; false leaves
		/// it to the normal path.
		/// </summary>
		bool TryInitObject(Syntax.ILInitObject initObject);
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// Processor interface  (used with a <see cref="ILVisitor"/>) to handle method <see cref="ILCopy"/> visits.
	/// </summary>
	public interface IProcessorCopy : IProcessor
	{
		/// <summary>
		/// Returns true when this processor has handled the copy instruction; false leaves it to
		/// the normal path.
		/// </summary>
		bool TryCopy(Syntax.ILCopy copy);
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// Processor interface  (used with a <see cref="ILVisitor"/>) to handle method <see cref="ILFunction"/> visits.
	/// </summary>
	public interface IProcessorFunction : IProcessor
	{
		/// <summary>
		/// Called when a <see cref="ILFunction"/> is entered.
		/// </summary>
		/// <param name="function">The function.</param>
		void EnterFunction(Syntax.ILFunction function);
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// Processor interface (used with a <see cref="ILVisitor"/>) to handle method <see cref="ILLoadField"/> visits.
	/// </summary>
	public interface IProcessorField : IProcessor
	{
		/// <summary>
		/// Tries to load the value of a field.
		/// </summary>
		/// <param name="loadField">The load field instruction.</param>
		/// <param name="fieldValue">The field's value.</param>
		/// <returns><c>true</c> if the field's value was loaded, <c>false</c> otherwise.</returns>
		bool TryLoadField(Syntax.ILLoadField loadField, out Backend.Value fieldValue);

		/// <summary>
		/// Tries to store the value of a field.
		/// </summary>
		/// <param name="storeField">The store field instruction.</param>
		/// <returns><c>true</c> if the field's value was stored, <c>false</c> otherwise.</returns>
		bool TryStoreField(Syntax.ILStoreField storeField);
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// Processor interface (used with a <see cref="ILVisitor"/>) to handle method <see cref="ILLoadStaticField"/> visits.
	/// </summary>
	public interface IProcessorStaticField : IProcessor
	{
		/// <summary>
		/// Tries to load the static field.
		/// </summary>
		/// <param name="loadField">The load field instruction.</param>
		/// <param name="value">The value.</param>
		/// <returns><c>true</c> if the load static field instruction is processed, <c>false</c> otherwise.</returns>
		bool TryLoadStaticField(Syntax.ILLoadField loadField, out Backend.Value value);

		/// <summary>
		/// Tries to store the static field.
		/// </summary>
		/// <param name="storeField">The store field instruction.</param>
		/// <returns><c>true</c> if the store static field instruction is processed, <c>false</c> otherwise.</returns>
		bool TryStoreStaticField(Syntax.ILStoreField storeField);
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// Processor interface (used with a <see cref="ILVisitor"/>) to handle method <see cref="ILLoadLocal"/> visits.
	/// </summary>
	public interface IProcessorLocal : IProcessor
	{
		/// <summary>
		/// Tries to load the local variable (<see cref="ILVariable"/>).
		/// </summary>
		/// <param name="loadLocal">The instruction.</param>
		/// <param name="backendVar">a reference to the backend local variable associated to this local variable.</param>
		/// <param name="outValue">The out value.</param>
		/// <returns><c>true</c> if the variable is loaded, <c>false</c> otherwise.</returns>
		bool TryLoadLocal(Syntax.ILLoadLocal loadLocal, Backend.LocalVariable backendVar, out Backend.Value outValue);

		/// <summary>
		/// Tries to store a value to a local variable <see cref="ILVariable"/>.
		/// </summary>
		/// <param name="storeLocal">The instruction.</param>
		/// <param name="backendVar">a reference to the backend local variable associated to this local variable.</param>
		/// <returns><c>true</c> if the variable is stored, <c>false</c> otherwise.</returns>
		bool TryStoreLocal(Syntax.ILStoreLocal storeLocal, Backend.LocalVariable backendVar);
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// Processor interface (used with a <see cref="ILVisitor"/>) to handle method <see cref="ILLoadObject"/> visits.
	/// </summary>
	public interface IProcessorObject : IProcessor
	{
		/// <summary>
		/// Tries to load an object (field or argument).
		/// </summary>
		/// <param name="loadObject">The load field or argument instruction.</param>
		/// <param name="outValue">The object value accessed.</param>
		/// <returns><c>true</c> if the field is loaded, <c>false</c> otherwise.</returns>
		bool TryLoadObject(Syntax.ILLoadObject loadObject, out Backend.Value outValue);

		/// <summary>
		/// Tries to store a value in an object (field or argument).
		/// </summary>
		/// <param name="storeObject">The store object instruction.</param>
		/// <returns><c>true</c> if the value is stored, <c>false</c> otherwise.</returns>
		bool TryStoreObject(Syntax.ILStoreObject storeObject);
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// Processor interface (used with a <see cref="ILVisitor"/>) to handle method <see cref="ILCall"/> visits.
	/// </summary>
	public interface IProcessorIntrinsic : IProcessor
	{
		/// <summary>
		/// Return <c>true</c> if this processor handle the specified method.
		/// </summary>
		/// <param name="method">The method.</param>
		/// <returns></returns>
		bool IsHandling(Syntax.ILFunctionReference method);

		/// <summary>
		/// Allow this intrinsic to comply with the ABI. If true, it is able to use calls ABI managed parameters and use vector/quad registers.
		/// </summary>
		bool AllowABICompliance(Syntax.ILFunctionReference method);
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// Processor interface (used with a <see cref="ILVisitor"/>) to read fundamental method bodies at <see cref="ILCall"/> visits.
	/// </summary>
	public interface IProcessorTargetCpuFeature : IProcessorIntrinsic, IProcessor
	{
		/// <summary>
		/// Returns the <see cref="Backend.TargetCpuFeature"/> from a call.
		/// </summary>
		/// <param name="call">The call.</param>
		/// <param name="isSupportedCheckMethod">If this is a method to test if the currently targeted code-gen supports a given target-cpu-feature</param>
		/// <returns>A <see cref="Backend.TargetCpuFeature"/></returns>
		Backend.TargetCpuFeature GetTargetCpuFeature(Syntax.ILCall call, out bool isSupportedCheckMethod);
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// Processor interface (used with a <see cref="ILVisitor"/>) to handle method <see cref="ILCall"/> visits.
	/// </summary>
	public interface IProcessorInterpret : IProcessor
	{
		/// <summary>
		/// Tries to interpret the specified call.
		/// </summary>
		/// <param name="call">The call.</param>
		/// <param name="interpreter">The interpreter.</param>
		/// <param name="success">if set to <c>true</c> [success].</param>
		/// <param name="result">The result.</param>
		/// <param name="reason">The reason.</param>
		/// <returns><c>true</c> if the specified call is handled</returns>
		bool TryInterpret(Syntax.ILCall call, Interpreter.ILInterpreter interpreter, out bool success, out Interpreter.TypedInterpreterValue result, ref string reason);
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// Processor interface (used with a <see cref="ILVisitor"/>) to load method bodies (fundamental or not) from <see cref="ILCall"/> visits.
	/// </summary>
	public interface IProcessorFunctionBodyReplacer : IProcessor
	{
		/// <summary>
		/// Tries to get the CIL body of a method. This method is not restricted to fundamental methods.
		/// </summary>
		/// <param name="builder">The current builder.</param>
		/// <param name="method">The method.</param>
		/// <param name="methodBody">The method body.</param>
		/// <returns><c>true</c> if the method body is returned, <c>false</c> otherwise.</returns>
		bool TryGetMethodBody(Syntax.ILBuilder builder, Syntax.ILFunctionReference method, out Mono.Cecil.Cil.MethodBody methodBody);
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// Visitor strategy for <see cref="ILVisitor"/>
	/// </summary>
	public enum VisitorStrategy
	{
		/// <summary>
		/// Visit in call order.
		/// </summary>
		CallOrder,

		/// <summary>
		/// Visit based on dependency order. Each cil block will be visited once specifically.
		/// </summary>
		DependencyOrder,
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// Generic visitor interface for fully resolved IL visiting. <see cref="Burst.Compiler.IL.IProcessor"/>
	/// </summary>
	public interface ILPostTransform<T>
	{
		/// <summary>
		/// Tranform the specified IL.
		/// </summary>
		/// <param name="t">The t.</param>
		void PostTransform(T t);
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// Generic visitor interface for fully resolved IL visiting. <see cref="Burst.Compiler.IL.IProcessor"/>
	/// </summary>
	public interface ILTransform<T>
	{
		/// <summary>
		/// Tranform the specified IL.
		/// </summary>
		/// <param name="t">The t.</param>
		void Transform(T t);
	}
}
#pragma warning restore 1574


#pragma warning disable 1574
namespace Burst.Compiler.IL
{
	/// <summary>
	/// Type field kind
	/// </summary>
	public enum NativeFieldKind
	{
		/// <summary>
		/// Normal field
		/// </summary>
		Normal,

		/// <summary>
		/// Burst specific alignment field (no name)
		/// </summary>
		Padding,
	}
}
#pragma warning restore 1574
