/*
 * Holds the state of the compiler backend class: one native-sized integer handle, 288 readonly
 * fields that each reference a delegate of its own nested delegate type, and one writable
 * error-handler delegate. Every field except the last is readonly, so each can be set only while
 * an instance is being constructed. After that it stays fixed for the object's life, and calls
 * made later through the same field always reach the same target. The debugger display attribute
 * lets a debugger label each instance with a short text built from that instance. The final field
 * is the only state here that can change after construction.
 */
using System;

namespace Burst.Backend
{
    /// <summary>
    /// Represents a High-level Compiler Backend responsible for interfacing with LLVM
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Burst backend: {BackendName}")]
    public partial class StandardCompilerBackend : CompilerBackend
    {
        /// <summary>
        /// A native-sized integer takes 4 bytes in a 32-bit process and 8 bytes in a 64-bit one, so
        /// it can hold a pointer-sized value in either. Being readonly, it is fixed once
        /// construction ends. As a value type it stays 0 rather than null if it is never assigned.
        /// </summary>
        private readonly nint _libraryHandle;
        /// <summary>
        /// From here through _CreateArchive, each line declares one readonly delegate field, 288 in
        /// all. Invoking any of them while it is still null throws NullReferenceException, so each
        /// must be assigned during construction before its first use. Each field has its own
        /// delegate type. C# delegate types are not assignment-compatible even when their
        /// signatures match, so one field's delegate cannot be stored in another field without a
        /// conversion. The references alone take 288 × 8 = 2304 bytes per instance in a 64-bit
        /// process and 1152 bytes in a 32-bit one.
        /// </summary>
        private readonly StandardCompilerBackend.GetVersionDelegate _GetVersion;
        private readonly StandardCompilerBackend.GetLLVMMajorVersionDelegate _GetLLVMMajorVersion;
        private readonly StandardCompilerBackend.GetStubArchitectureDelegate _GetStubArchitecture;
        /// <summary>
        /// _CreateContext and _DestroyContext are separate fields, and nothing in these
        /// declarations ties one to the other. Matching each create call with a destroy call is
        /// left to whatever invokes them.
        /// </summary>
        private readonly StandardCompilerBackend.CreateContextDelegate _CreateContext;
        private readonly StandardCompilerBackend.DestroyContextDelegate _DestroyContext;
        /// <summary>
        /// The module fields run from _BeginModule through _DumpModule, seven in all. As with every
        /// field in this run, the reference cannot change after construction, but the delegate it
        /// holds can be invoked any number of times.
        /// </summary>
        private readonly StandardCompilerBackend.BeginModuleDelegate _BeginModule;
        private readonly StandardCompilerBackend.EndModuleDelegate _EndModule;
        private readonly StandardCompilerBackend.CloneModuleDelegate _CloneModule;
        private readonly StandardCompilerBackend.DestroyModuleDelegate _DestroyModule;
        private readonly StandardCompilerBackend.CopyDebugInfoModuleDelegate _CopyDebugInfoModule;
        private readonly StandardCompilerBackend.GetSharedModuleDelegate _GetSharedModule;
        private readonly StandardCompilerBackend.DumpModuleDelegate _DumpModule;
        /// <summary>
        /// _InstallErrorHandler and _RemoveErrorHandler are readonly, unlike _errorHandler at the
        /// end of the class. That is the only field here whose value can be replaced after
        /// construction.
        /// </summary>
        private readonly StandardCompilerBackend.InstallErrorHandlerDelegate _InstallErrorHandler;
        private readonly StandardCompilerBackend.RemoveErrorHandlerDelegate _RemoveErrorHandler;
        /// <summary>
        /// The type-building fields start here: _GetBuiltinType, the four New...Type fields and
        /// _CreatePairType. The struct fields from _CreateStruct to _EndStructBody follow. The
        /// Begin, Add and End names mark a set, but the declarations themselves impose no order of
        /// calls.
        /// </summary>
        private readonly StandardCompilerBackend.GetBuiltinTypeDelegate _GetBuiltinType;
        private readonly StandardCompilerBackend.NewPointerTypeDelegate _NewPointerType;
        private readonly StandardCompilerBackend.NewVectorTypeDelegate _NewVectorType;
        private readonly StandardCompilerBackend.NewArrayTypeDelegate _NewArrayType;
        private readonly StandardCompilerBackend.NewFunctionTypeDelegate _NewFunctionType;
        private readonly StandardCompilerBackend.CreatePairTypeDelegate _CreatePairType;
        private readonly StandardCompilerBackend.CreateStructDelegate _CreateStruct;
        private readonly StandardCompilerBackend.BeginStructBodyDelegate _BeginStructBody;
        private readonly StandardCompilerBackend.AddStructMemberDelegate _AddStructMember;
        private readonly StandardCompilerBackend.EndStructBodyDelegate _EndStructBody;
        /// <summary>
        /// The seven type query fields run from _GetTypeOfValue through _DumpType. Alignment and
        /// allocation size each have their own field, _TypeAlignment and _TypeAllocSize.
        /// </summary>
        private readonly StandardCompilerBackend.GetTypeOfValueDelegate _GetTypeOfValue;
        private readonly StandardCompilerBackend.IsVectorTypeDelegate _IsVectorType;
        private readonly StandardCompilerBackend.GetArrayElementTypeDelegate _GetArrayElementType;
        private readonly StandardCompilerBackend.GetArrayElementCountDelegate _GetArrayElementCount;
        private readonly StandardCompilerBackend.TypeAlignmentDelegate _TypeAlignment;
        private readonly StandardCompilerBackend.TypeAllocSizeDelegate _TypeAllocSize;
        private readonly StandardCompilerBackend.DumpTypeDelegate _DumpType;
        /// <summary>
        /// The six global-data fields run from _CreateGlobalString through _CloneGlobals. The
        /// string, byte-buffer and variable cases each get a separate create field.
        /// </summary>
        private readonly StandardCompilerBackend.CreateGlobalStringDelegate _CreateGlobalString;
        private readonly StandardCompilerBackend.CreateGlobalByteBufferDelegate _CreateGlobalByteBuffer;
        private readonly StandardCompilerBackend.CreateGlobalVariableDelegate _CreateGlobalVariable;
        private readonly StandardCompilerBackend.ForEachModuleGlobalDelegate _ForEachModuleGlobal;
        private readonly StandardCompilerBackend.ClearGlobalVariableInitialiserDelegate _ClearGlobalVariableInitialiser;
        private readonly StandardCompilerBackend.CloneGlobalsDelegate _CloneGlobals;
        /// <summary>
        /// The function-declaration fields run from _BeginFunction to _EndFunction. The two
        /// ...ToLastParameter fields and the stack-protector, library-and-name and Int64 metadata
        /// fields sit between them.
        /// </summary>
        private readonly StandardCompilerBackend.BeginFunctionDelegate _BeginFunction;
        private readonly StandardCompilerBackend.SetFunctionStackProtectorLevelDelegate _SetFunctionStackProtectorLevel;
        private readonly StandardCompilerBackend.AddFunctionParameterDelegate _AddFunctionParameter;
        private readonly StandardCompilerBackend.AddIntRangeAssumptionToLastParameterDelegate _AddIntRangeAssumptionToLastParameter;
        private readonly StandardCompilerBackend.AddPointeeTypeToLastParameterDelegate _AddPointeeTypeToLastParameter;
        private readonly StandardCompilerBackend.SetFunctionLibraryAndNameDelegate _SetFunctionLibraryAndName;
        private readonly StandardCompilerBackend.AddInt64MetadataToFunctionDelegate _AddInt64MetadataToFunction;
        private readonly StandardCompilerBackend.EndFunctionDelegate _EndFunction;
        private readonly StandardCompilerBackend.RenameFunctionForOneDefinitionDelegate _RenameFunctionForOneDefinition;
        /// <summary>
        /// The body, linkage, float-mode, attribute, local-variable, cloning and lookup fields
        /// follow, up to _IsFunctionWithVoidReturnType. Function linkage and global-variable
        /// linkage have separate setter fields, _SetFunctionLinkage and _SetGlobalVariableLinkage.
        /// </summary>
        private readonly StandardCompilerBackend.BeginFunctionBodyDelegate _BeginFunctionBody;
        private readonly StandardCompilerBackend.EndFunctionBodyDelegate _EndFunctionBody;
        private readonly StandardCompilerBackend.SetFunctionLinkageDelegate _SetFunctionLinkage;
        private readonly StandardCompilerBackend.SetFunctionFloatModeDelegate _SetFunctionFloatMode;
        private readonly StandardCompilerBackend.DumpFunctionDelegate _DumpFunction;
        private readonly StandardCompilerBackend.SetFunctionAttributeDelegate _SetFunctionAttribute;
        private readonly StandardCompilerBackend.SetParameterAttributeDelegate _SetParameterAttribute;
        private readonly StandardCompilerBackend.CreateLocalVariableDelegate _CreateLocalVariable;
        private readonly StandardCompilerBackend.CloneFunctionIntoDelegate _CloneFunctionInto;
        private readonly StandardCompilerBackend.CloneFunctionWithoutBodyToModuleDelegate _CloneFunctionWithoutBodyToModule;
        private readonly StandardCompilerBackend.CopyFunctionLinkageDelegate _CopyFunctionLinkage;
        private readonly StandardCompilerBackend.FindFunctionByNameDelegate _FindFunctionByName;
        private readonly StandardCompilerBackend.GetFunctionTypeDelegate _GetFunctionType;
        private readonly StandardCompilerBackend.GetFunctionTypeParameterCountDelegate _GetFunctionTypeParameterCount;
        private readonly StandardCompilerBackend.SetFunctionNameDelegate _SetFunctionName;
        private readonly StandardCompilerBackend.DeleteFunctionBodyDelegate _DeleteFunctionBody;
        private readonly StandardCompilerBackend.CopyFunctionSignatureDelegate _CopyFunctionSignature;
        private readonly StandardCompilerBackend.SetGlobalVariableLinkageDelegate _SetGlobalVariableLinkage;
        private readonly StandardCompilerBackend.IsFunctionWithVoidReturnTypeDelegate _IsFunctionWithVoidReturnType;
        private readonly StandardCompilerBackend.GetMetaCountDelegate _GetMetaCount;
        private readonly StandardCompilerBackend.GetMetaIndexDelegate _GetMetaIndex;
        /// <summary>
        /// The eight control-flow fields run from _CreateLabel through _AddSwitchCase. Labels have
        /// separate create and emit fields, and switches have separate create and add-case fields.
        /// </summary>
        private readonly StandardCompilerBackend.CreateLabelDelegate _CreateLabel;
        private readonly StandardCompilerBackend.EmitLabelDelegate _EmitLabel;
        private readonly StandardCompilerBackend.GotoDelegate _Goto;
        private readonly StandardCompilerBackend.GotoIfElseDelegate _GotoIfElse;
        private readonly StandardCompilerBackend.ReturnDelegate _Return;
        private readonly StandardCompilerBackend.UnreachableDelegate _Unreachable;
        private readonly StandardCompilerBackend.CreateSwitchDelegate _CreateSwitch;
        private readonly StandardCompilerBackend.AddSwitchCaseDelegate _AddSwitchCase;
        /// <summary>
        /// The fields for stack and frame pointers, set-jump and long-jump, value dumping and the
        /// debug trap come next. Each is still a separate readonly field with its own delegate
        /// type.
        /// </summary>
        private readonly StandardCompilerBackend.GetStackPointerDelegate _GetStackPointer;
        private readonly StandardCompilerBackend.GetFramePointerDelegate _GetFramePointer;
        private readonly StandardCompilerBackend.SetJumpDelegate _SetJump;
        private readonly StandardCompilerBackend.LongJumpDelegate _LongJump;
        private readonly StandardCompilerBackend.DumpValueDelegate _DumpValue;
        private readonly StandardCompilerBackend.DebugTrapDelegate _DebugTrap;
        /// <summary>
        /// There are four local and argument access fields: loading a local, storing a local,
        /// loading a local's address and loading an argument.
        /// </summary>
        private readonly StandardCompilerBackend.LoadLocalDelegate _LoadLocal;
        private readonly StandardCompilerBackend.StoreLocalDelegate _StoreLocal;
        private readonly StandardCompilerBackend.LoadLocalAddressDelegate _LoadLocalAddress;
        private readonly StandardCompilerBackend.LoadArgumentDelegate _LoadArgument;
        /// <summary>
        /// The twelve arithmetic and bitwise fields run from _Add through _ShiftLeft. Each operator
        /// has its own field and type, so adding an operator means adding both a field and a
        /// delegate type.
        /// </summary>
        private readonly StandardCompilerBackend.AddDelegate _Add;
        private readonly StandardCompilerBackend.SubDelegate _Sub;
        private readonly StandardCompilerBackend.MulDelegate _Mul;
        private readonly StandardCompilerBackend.DivDelegate _Div;
        private readonly StandardCompilerBackend.RemDelegate _Rem;
        private readonly StandardCompilerBackend.AndDelegate _And;
        private readonly StandardCompilerBackend.OrDelegate _Or;
        private readonly StandardCompilerBackend.XorDelegate _Xor;
        private readonly StandardCompilerBackend.NotDelegate _Not;
        private readonly StandardCompilerBackend.NegDelegate _Neg;
        private readonly StandardCompilerBackend.ShiftRightDelegate _ShiftRight;
        private readonly StandardCompilerBackend.ShiftLeftDelegate _ShiftLeft;
        /// <summary>
        /// There are six comparison fields, one for each relation: less-or-equal, less, equal,
        /// not-equal, greater-or-equal and greater.
        /// </summary>
        private readonly StandardCompilerBackend.CompareLessOrEqualDelegate _CompareLessOrEqual;
        private readonly StandardCompilerBackend.CompareLessThanDelegate _CompareLessThan;
        private readonly StandardCompilerBackend.CompareEqualDelegate _CompareEqual;
        private readonly StandardCompilerBackend.CompareNotEqualDelegate _CompareNotEqual;
        private readonly StandardCompilerBackend.CompareGreaterOrEqualDelegate _CompareGreaterOrEqual;
        private readonly StandardCompilerBackend.CompareGreaterThanDelegate _CompareGreaterThan;
        /// <summary>
        /// The six conversion fields run from _BitCastTo through _IntToPointer. Conversions to and
        /// from Bool1, and between pointer and integer, each get a separate field in each
        /// direction.
        /// </summary>
        private readonly StandardCompilerBackend.BitCastToDelegate _BitCastTo;
        private readonly StandardCompilerBackend.ConvertToDelegate _ConvertTo;
        private readonly StandardCompilerBackend.ConvertToBool1Delegate _ConvertToBool1;
        private readonly StandardCompilerBackend.ConvertBool1ToDelegate _ConvertBool1To;
        private readonly StandardCompilerBackend.PointerToIntDelegate _PointerToInt;
        private readonly StandardCompilerBackend.IntToPointerDelegate _IntToPointer;
        /// <summary>
        /// Next come the sizing, selection, addressing, load, store and aggregate extract and
        /// insert fields, seven in all.
        /// </summary>
        private readonly StandardCompilerBackend.SizeOfDelegate _SizeOf;
        private readonly StandardCompilerBackend.SelectDelegate _Select;
        private readonly StandardCompilerBackend.GetElementAddressDelegate _GetElementAddress;
        private readonly StandardCompilerBackend.LoadDelegate _Load;
        private readonly StandardCompilerBackend.StoreDelegate _Store;
        private readonly StandardCompilerBackend.ExtractFromAggregateDelegate _ExtractFromAggregate;
        private readonly StandardCompilerBackend.InsertIntoAggregateDelegate _InsertIntoAggregate;
        /// <summary>
        /// The eight constant fields run from _UndefValue through _MetadataString. Signed and
        /// unsigned integer constants have separate fields, and so do 32-bit and 64-bit floating
        /// constants.
        /// </summary>
        private readonly StandardCompilerBackend.UndefValueDelegate _UndefValue;
        private readonly StandardCompilerBackend.ConstantBoolDelegate _ConstantBool;
        private readonly StandardCompilerBackend.ConstantIntDelegate _ConstantInt;
        private readonly StandardCompilerBackend.ConstantUIntDelegate _ConstantUInt;
        private readonly StandardCompilerBackend.ConstantFloat32Delegate _ConstantFloat32;
        private readonly StandardCompilerBackend.ConstantFloat64Delegate _ConstantFloat64;
        private readonly StandardCompilerBackend.ConstantZeroDelegate _ConstantZero;
        private readonly StandardCompilerBackend.MetadataStringDelegate _MetadataString;
        /// <summary>
        /// The three constant-aggregate fields follow the same Begin, Add and End naming as the
        /// struct and function sets above.
        /// </summary>
        private readonly StandardCompilerBackend.BeginConstantAggregateDelegate _BeginConstantAggregate;
        private readonly StandardCompilerBackend.AddConstantAggregateValueDelegate _AddConstantAggregateValue;
        private readonly StandardCompilerBackend.EndConstantAggregateDelegate _EndConstantAggregate;
        /// <summary>
        /// The six call fields run from _BeginCall through _CopyFunctionAttributesToCall. Direct
        /// and indirect calls have separate begin fields, while _AddCallArgument and _EndCall are
        /// shared by both.
        /// </summary>
        private readonly StandardCompilerBackend.BeginCallDelegate _BeginCall;
        private readonly StandardCompilerBackend.BeginIndirectCallDelegate _BeginIndirectCall;
        private readonly StandardCompilerBackend.AddCallArgumentDelegate _AddCallArgument;
        private readonly StandardCompilerBackend.AddReturnIntRangeAssumptionToCallDelegate _AddReturnIntRangeAssumptionToCall;
        private readonly StandardCompilerBackend.EndCallDelegate _EndCall;
        private readonly StandardCompilerBackend.CopyFunctionAttributesToCallDelegate _CopyFunctionAttributesToCall;
        /// <summary>
        /// There are five memory fields: copy, compare, move, set and stack allocation.
        /// </summary>
        private readonly StandardCompilerBackend.MemcpyDelegate _Memcpy;
        private readonly StandardCompilerBackend.MemcmpDelegate _Memcmp;
        private readonly StandardCompilerBackend.MemmoveDelegate _Memmove;
        private readonly StandardCompilerBackend.MemsetDelegate _Memset;
        private readonly StandardCompilerBackend.AllocaDelegate _Alloca;
        /// <summary>
        /// The five atomic fields run here. Two more atomic fields, _Intrinsic_atomic_and and
        /// _Intrinsic_atomic_or, sit later in the intrinsic run.
        /// </summary>
        private readonly StandardCompilerBackend.AtomicAddDelegate _AtomicAdd;
        private readonly StandardCompilerBackend.AtomicSubDelegate _AtomicSub;
        private readonly StandardCompilerBackend.AtomicExchangeDelegate _AtomicExchange;
        private readonly StandardCompilerBackend.AtomicCompareExchangeDelegate _AtomicCompareExchange;
        private readonly StandardCompilerBackend.AtomicMemoryBarrierDelegate _AtomicMemoryBarrier;
        /// <summary>
        /// Eighty-six Intrinsic_ fields follow, through _Intrinsic_atomic_or. Because each has its
        /// own delegate type, two intrinsics with matching signatures still do not share a type.
        /// </summary>
        private readonly StandardCompilerBackend.Intrinsic_acosDelegate _Intrinsic_acos;
        private readonly StandardCompilerBackend.Intrinsic_acoshDelegate _Intrinsic_acosh;
        private readonly StandardCompilerBackend.Intrinsic_asinDelegate _Intrinsic_asin;
        private readonly StandardCompilerBackend.Intrinsic_asinhDelegate _Intrinsic_asinh;
        private readonly StandardCompilerBackend.Intrinsic_atanDelegate _Intrinsic_atan;
        private readonly StandardCompilerBackend.Intrinsic_atan2Delegate _Intrinsic_atan2;
        private readonly StandardCompilerBackend.Intrinsic_atanhDelegate _Intrinsic_atanh;
        private readonly StandardCompilerBackend.Intrinsic_cbrtDelegate _Intrinsic_cbrt;
        private readonly StandardCompilerBackend.Intrinsic_ceilDelegate _Intrinsic_ceil;
        private readonly StandardCompilerBackend.Intrinsic_cosDelegate _Intrinsic_cos;
        private readonly StandardCompilerBackend.Intrinsic_coshDelegate _Intrinsic_cosh;
        private readonly StandardCompilerBackend.Intrinsic_cospiDelegate _Intrinsic_cospi;
        private readonly StandardCompilerBackend.Intrinsic_erfcDelegate _Intrinsic_erfc;
        private readonly StandardCompilerBackend.Intrinsic_erfDelegate _Intrinsic_erf;
        private readonly StandardCompilerBackend.Intrinsic_exp10Delegate _Intrinsic_exp10;
        private readonly StandardCompilerBackend.Intrinsic_exp2Delegate _Intrinsic_exp2;
        private readonly StandardCompilerBackend.Intrinsic_expDelegate _Intrinsic_exp;
        private readonly StandardCompilerBackend.Intrinsic_expm1Delegate _Intrinsic_expm1;
        private readonly StandardCompilerBackend.Intrinsic_fdimDelegate _Intrinsic_fdim;
        private readonly StandardCompilerBackend.Intrinsic_floorDelegate _Intrinsic_floor;
        private readonly StandardCompilerBackend.Intrinsic_fmaDelegate _Intrinsic_fma;
        private readonly StandardCompilerBackend.Intrinsic_madDelegate _Intrinsic_mad;
        private readonly StandardCompilerBackend.Intrinsic_fmodDelegate _Intrinsic_fmod;
        private readonly StandardCompilerBackend.Intrinsic_frfrexpDelegate _Intrinsic_frfrexp;
        private readonly StandardCompilerBackend.Intrinsic_hypotDelegate _Intrinsic_hypot;
        private readonly StandardCompilerBackend.Intrinsic_ldexpDelegate _Intrinsic_ldexp;
        private readonly StandardCompilerBackend.Intrinsic_lgammaDelegate _Intrinsic_lgamma;
        private readonly StandardCompilerBackend.Intrinsic_log10Delegate _Intrinsic_log10;
        private readonly StandardCompilerBackend.Intrinsic_log1pDelegate _Intrinsic_log1p;
        private readonly StandardCompilerBackend.Intrinsic_logDelegate _Intrinsic_log;
        private readonly StandardCompilerBackend.Intrinsic_log2Delegate _Intrinsic_log2;
        private readonly StandardCompilerBackend.Intrinsic_ilogbDelegate _Intrinsic_ilogb;
        private readonly StandardCompilerBackend.Intrinsic_nextafterDelegate _Intrinsic_nextafter;
        private readonly StandardCompilerBackend.Intrinsic_powDelegate _Intrinsic_pow;
        private readonly StandardCompilerBackend.Intrinsic_rintDelegate _Intrinsic_rint;
        private readonly StandardCompilerBackend.Intrinsic_roundDelegate _Intrinsic_round;
        private readonly StandardCompilerBackend.Intrinsic_sinDelegate _Intrinsic_sin;
        private readonly StandardCompilerBackend.Intrinsic_sincosDelegate _Intrinsic_sincos;
        private readonly StandardCompilerBackend.Intrinsic_sinhDelegate _Intrinsic_sinh;
        private readonly StandardCompilerBackend.Intrinsic_sinpiDelegate _Intrinsic_sinpi;
        private readonly StandardCompilerBackend.Intrinsic_sqrtDelegate _Intrinsic_sqrt;
        private readonly StandardCompilerBackend.Intrinsic_tanDelegate _Intrinsic_tan;
        private readonly StandardCompilerBackend.Intrinsic_tanhDelegate _Intrinsic_tanh;
        private readonly StandardCompilerBackend.Intrinsic_tgammaDelegate _Intrinsic_tgamma;
        private readonly StandardCompilerBackend.Intrinsic_truncDelegate _Intrinsic_trunc;
        private readonly StandardCompilerBackend.Intrinsic_signDelegate _Intrinsic_sign;
        private readonly StandardCompilerBackend.Intrinsic_copysignDelegate _Intrinsic_copysign;
        /// <summary>
        /// There are six min and max fields, with separate signed, num and unsigned variants for
        /// each of min and max.
        /// </summary>
        private readonly StandardCompilerBackend.Intrinsic_maxDelegate _Intrinsic_max;
        private readonly StandardCompilerBackend.Intrinsic_maxnumDelegate _Intrinsic_maxnum;
        private readonly StandardCompilerBackend.Intrinsic_maxUnsignedDelegate _Intrinsic_maxUnsigned;
        private readonly StandardCompilerBackend.Intrinsic_minDelegate _Intrinsic_min;
        private readonly StandardCompilerBackend.Intrinsic_minnumDelegate _Intrinsic_minnum;
        private readonly StandardCompilerBackend.Intrinsic_minUnsignedDelegate _Intrinsic_minUnsigned;
        private readonly StandardCompilerBackend.Intrinsic_absDelegate _Intrinsic_abs;
        private readonly StandardCompilerBackend.Intrinsic_dotDelegate _Intrinsic_dot;
        /// <summary>
        /// There are four cmax and cmin fields, each with a separate unsigned variant. This mirrors
        /// the split used by the min and max fields above.
        /// </summary>
        private readonly StandardCompilerBackend.Intrinsic_cmaxDelegate _Intrinsic_cmax;
        private readonly StandardCompilerBackend.Intrinsic_cmaxUnsignedDelegate _Intrinsic_cmaxUnsigned;
        private readonly StandardCompilerBackend.Intrinsic_cminDelegate _Intrinsic_cmin;
        private readonly StandardCompilerBackend.Intrinsic_cminUnsignedDelegate _Intrinsic_cminUnsigned;
        /// <summary>
        /// The bitmask, csum, any, all, compress and bit-count fields follow. The popcount, lzcnt
        /// and tzcnt fields each get their own field.
        /// </summary>
        private readonly StandardCompilerBackend.Intrinsic_bitmaskDelegate _Intrinsic_bitmask;
        private readonly StandardCompilerBackend.Intrinsic_csumDelegate _Intrinsic_csum;
        private readonly StandardCompilerBackend.Intrinsic_anyDelegate _Intrinsic_any;
        private readonly StandardCompilerBackend.Intrinsic_allDelegate _Intrinsic_all;
        private readonly StandardCompilerBackend.Intrinsic_compressDelegate _Intrinsic_compress;
        private readonly StandardCompilerBackend.Intrinsic_popcountDelegate _Intrinsic_popcount;
        private readonly StandardCompilerBackend.Intrinsic_lzcntDelegate _Intrinsic_lzcnt;
        private readonly StandardCompilerBackend.Intrinsic_tzcntDelegate _Intrinsic_tzcnt;
        /// <summary>
        /// The get and set csr fields form a pair, but each is still its own readonly field and
        /// type.
        /// </summary>
        private readonly StandardCompilerBackend.Intrinsic_x86getcsrDelegate _Intrinsic_x86getcsr;
        private readonly StandardCompilerBackend.Intrinsic_x86setcsrDelegate _Intrinsic_x86setcsr;
        /// <summary>
        /// There are five by-name fields, with suffixes 0 through 4, and each has a distinct
        /// delegate type.
        /// </summary>
        private readonly StandardCompilerBackend.Intrinsic_byname0Delegate _Intrinsic_byname0;
        private readonly StandardCompilerBackend.Intrinsic_byname1Delegate _Intrinsic_byname1;
        private readonly StandardCompilerBackend.Intrinsic_byname2Delegate _Intrinsic_byname2;
        private readonly StandardCompilerBackend.Intrinsic_byname3Delegate _Intrinsic_byname3;
        private readonly StandardCompilerBackend.Intrinsic_byname4Delegate _Intrinsic_byname4;
        private readonly StandardCompilerBackend.Intrinsic_expectAliasDelegate _Intrinsic_expectAlias;
        private readonly StandardCompilerBackend.Intrinsic_expectNoAliasDelegate _Intrinsic_expectNoAlias;
        private readonly StandardCompilerBackend.Intrinsic_pauseDelegate _Intrinsic_pause;
        private readonly StandardCompilerBackend.Intrinsic_prefetchDelegate _Intrinsic_prefetch;
        private readonly StandardCompilerBackend.Intrinsic_expectVectorizedDelegate _Intrinsic_expectVectorized;
        private readonly StandardCompilerBackend.Intrinsic_expectNotVectorizedDelegate _Intrinsic_expectNotVectorized;
        private readonly StandardCompilerBackend.Intrinsic_likelyDelegate _Intrinsic_likely;
        private readonly StandardCompilerBackend.Intrinsic_unlikelyDelegate _Intrinsic_unlikely;
        private readonly StandardCompilerBackend.Intrinsic_assumeDelegate _Intrinsic_assume;
        private readonly StandardCompilerBackend.Intrinsic_is_constantDelegate _Intrinsic_is_constant;
        /// <summary>
        /// Placing these two fields among the intrinsics rather than beside _AtomicAdd changes only
        /// field layout order, not how calls through them behave.
        /// </summary>
        private readonly StandardCompilerBackend.Intrinsic_atomic_andDelegate _Intrinsic_atomic_and;
        private readonly StandardCompilerBackend.Intrinsic_atomic_orDelegate _Intrinsic_atomic_or;
        /// <summary>
        /// The seven vector fields run through _ConvertToVector. Get component, set component and
        /// shuffle each come in a plain and a Fixed variant.
        /// </summary>
        private readonly StandardCompilerBackend.VectorGetComponentDelegate _VectorGetComponent;
        private readonly StandardCompilerBackend.VectorGetComponentFixedDelegate _VectorGetComponentFixed;
        private readonly StandardCompilerBackend.VectorSetComponentDelegate _VectorSetComponent;
        private readonly StandardCompilerBackend.VectorSetComponentFixedDelegate _VectorSetComponentFixed;
        private readonly StandardCompilerBackend.VectorShuffleDelegate _VectorShuffle;
        private readonly StandardCompilerBackend.VectorShuffleFixedDelegate _VectorShuffleFixed;
        private readonly StandardCompilerBackend.ConvertToVectorDelegate _ConvertToVector;
        /// <summary>
        /// The four target fields run from _GetTargetCpuFromHost through
        /// _SetTargetMachineForModule. Create and destroy have separate fields, as with contexts
        /// above.
        /// </summary>
        private readonly StandardCompilerBackend.GetTargetCpuFromHostDelegate _GetTargetCpuFromHost;
        private readonly StandardCompilerBackend.CreateTargetMachineDelegate _CreateTargetMachine;
        private readonly StandardCompilerBackend.DestroyTargetMachineDelegate _DestroyTargetMachine;
        private readonly StandardCompilerBackend.SetTargetMachineForModuleDelegate _SetTargetMachineForModule;
        /// <summary>
        /// The twelve module processing fields run from _FinalizeModule through
        /// _WriteModuleObjectToMemory. Verifying a single module and cross-verifying modules have
        /// separate fields.
        /// </summary>
        private readonly StandardCompilerBackend.FinalizeModuleDelegate _FinalizeModule;
        private readonly StandardCompilerBackend.ModifyModuleForStaticLinkageDelegate _ModifyModuleForStaticLinkage;
        private readonly StandardCompilerBackend.CrossVerifyModulesForDispatchDelegate _CrossVerifyModulesForDispatch;
        private readonly StandardCompilerBackend.VerifyModuleDelegate _VerifyModule;
        private readonly StandardCompilerBackend.ReadModuleDelegate _ReadModule;
        private readonly StandardCompilerBackend.WriteModuleDelegate _WriteModule;
        private readonly StandardCompilerBackend.PrintModuleDelegate _PrintModule;
        private readonly StandardCompilerBackend.OptimizeModuleDelegate _OptimizeModule;
        private readonly StandardCompilerBackend.CleanupModuleDelegate _CleanupModule;
        private readonly StandardCompilerBackend.PrintModuleAssemblyDelegate _PrintModuleAssembly;
        private readonly StandardCompilerBackend.GetExternalFunctionsInModuleDelegate _GetExternalFunctionsInModule;
        private readonly StandardCompilerBackend.WriteModuleObjectToMemoryDelegate _WriteModuleObjectToMemory;
        /// <summary>
        /// There are five JIT fields, from _CreateJIT through _DestroyJIT, followed by three memory
        /// fields: allocate, write and free.
        /// </summary>
        private readonly StandardCompilerBackend.CreateJITDelegate _CreateJIT;
        private readonly StandardCompilerBackend.JITRegisterModuleDelegate _JITRegisterModule;
        private readonly StandardCompilerBackend.JITRegisterExternalFunctionDelegate _JITRegisterExternalFunction;
        private readonly StandardCompilerBackend.JITCompileFunctionDelegate _JITCompileFunction;
        private readonly StandardCompilerBackend.DestroyJITDelegate _DestroyJIT;
        private readonly StandardCompilerBackend.AllocateMemoryDelegate _AllocateMemory;
        private readonly StandardCompilerBackend.JitWriteDelegate _JitWrite;
        private readonly StandardCompilerBackend.FreeMemoryDelegate _FreeMemory;
        /// <summary>
        /// The nineteen debug-information fields run from _GetDebugBuiltinType through
        /// _DestroyDebugModule. Several of them parallel the type, struct and function fields
        /// above.
        /// </summary>
        private readonly StandardCompilerBackend.GetDebugBuiltinTypeDelegate _GetDebugBuiltinType;
        private readonly StandardCompilerBackend.NewDebugPointerTypeDelegate _NewDebugPointerType;
        private readonly StandardCompilerBackend.NewDebugVectorTypeDelegate _NewDebugVectorType;
        private readonly StandardCompilerBackend.NewDebugArrayTypeDelegate _NewDebugArrayType;
        private readonly StandardCompilerBackend.CreateDebugPairTypeDelegate _CreateDebugPairType;
        private readonly StandardCompilerBackend.CreateDebugStructDelegate _CreateDebugStruct;
        private readonly StandardCompilerBackend.BeginDebugStructBodyDelegate _BeginDebugStructBody;
        private readonly StandardCompilerBackend.AddDebugStructMemberDelegate _AddDebugStructMember;
        private readonly StandardCompilerBackend.EndDebugStructBodyDelegate _EndDebugStructBody;
        private readonly StandardCompilerBackend.BeginDebugFunctionDelegate _BeginDebugFunction;
        private readonly StandardCompilerBackend.AddDebugFunctionParameterDelegate _AddDebugFunctionParameter;
        private readonly StandardCompilerBackend.EndDebugFunctionDelegate _EndDebugFunction;
        private readonly StandardCompilerBackend.CreateDebugLocalVariableDelegate _CreateDebugLocalVariable;
        private readonly StandardCompilerBackend.CreateDebugModuleDelegate _CreateDebugModule;
        private readonly StandardCompilerBackend.FinalizeDebugModuleDelegate _FinalizeDebugModule;
        private readonly StandardCompilerBackend.CreateDebugLexicalBlockDelegate _CreateDebugLexicalBlock;
        private readonly StandardCompilerBackend.CreateDebugFileDelegate _CreateDebugFile;
        private readonly StandardCompilerBackend.SetCurrentDebugLocationDelegate _SetCurrentDebugLocation;
        private readonly StandardCompilerBackend.DestroyDebugModuleDelegate _DestroyDebugModule;
        /// <summary>
        /// The parameter mirroring, frame info, context-save pass and abort trampoline fields each
        /// stand alone, with no paired field in this list.
        /// </summary>
        private readonly StandardCompilerBackend.MirrorParametersToStackSlotDelegate _MirrorParametersToStackSlot;
        private readonly StandardCompilerBackend.RegisterFrameInfoDelegate _RegisterFrameInfo;
        private readonly StandardCompilerBackend.EnableContextSavePassForModuleDelegate _EnableContextSavePassForModule;
        private readonly StandardCompilerBackend.AbortTrampolineDelegate _AbortTrampoline;
        /// <summary>
        /// There are three linking fields: a support query, argument sanitising and the link
        /// itself.
        /// </summary>
        private readonly StandardCompilerBackend.IsLinkingSupportedDelegate _IsLinkingSupported;
        private readonly StandardCompilerBackend.LinkSanitizeArgsDelegate _LinkSanitizeArgs;
        private readonly StandardCompilerBackend.LinkDelegate _Link;
        private readonly StandardCompilerBackend.BindTypeAndDebugTypeDelegate _BindTypeAndDebugType;
        /// <summary>
        /// This is the last of the 288 readonly delegate fields. Any new field added to this run
        /// must also be assigned during construction, because readonly forbids assignment anywhere
        /// else.
        /// </summary>
        private readonly StandardCompilerBackend.CreateArchiveDelegate _CreateArchive;

        /// <summary>
        /// This is the only field not marked readonly, so it can be reassigned at any point after
        /// construction, and it is null until first assigned. While it holds a delegate, that
        /// delegate stays reachable for the garbage collector as long as this instance does.
        /// </summary>
        private StandardCompilerBackend.ErrorHandlerDelegate _errorHandler;
    }
}
