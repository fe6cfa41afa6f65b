/*
 * Loads a native shared library when the backend is constructed and turns each of its exported
 * burst_ functions into a managed delegate stored in a field named after the export, with the
 * burst_ prefix replaced by an underscore. The private constructor records the requested library
 * name as BackendName, loads the library into _libraryHandle, and then resolves exports one at a
 * time through a local Bind helper. Bind looks up a function pointer by name and wraps it with
 * Marshal.GetDelegateForFunctionPointer, which throws when handed a zero pointer, so a failed
 * lookup of that kind surfaces while the backend is being built. Order matters in three places:
 * the handle must exist before any lookup, the version entry is bound and CheckVersion runs before
 * anything else is resolved, and InstallErrorHandler runs only after every field has been
 * assigned.
 */
using System;
using System.Runtime.InteropServices;

namespace Burst.Backend
{
    /// <summary>
    /// An LLVM backend implementation to output the result of LLVM.
    /// </summary>
    public partial class StandardCompilerBackend : CompilerBackend
    {
        /// <summary>
        /// Loads the native backend library and binds all of its exported entry points.
        /// </summary>
        /// <param name="nativeSharedLibraryName">Name of the native shared library to load.</param>
        private StandardCompilerBackend(string nativeSharedLibraryName)
        {
            // BackendName takes the exact string passed in, with no path resolution or
            // normalisation, so it always matches what the caller asked to load, and it is
            // assigned before the load so it is set even if loading fails.
            BackendName = nativeSharedLibraryName;
            // _libraryHandle must be assigned before Bind is first called, because Bind reads this
            // field on every lookup; moving any Bind call above this line would resolve exports
            // against an unset handle. The three true flags are passed straight through to
            // UnmanagedLibrary.LoadLibrary, and this constructor gives them no meaning of its own.
            _libraryHandle = UnmanagedLibrary.LoadLibrary(nativeSharedLibraryName, true, true, true);

            // Resolves an exported function of the native library as a managed delegate.
            T Bind<T>(string functionName) where T : Delegate =>
                (T)Marshal.GetDelegateForFunctionPointer(UnmanagedLibrary.GetFunctionByName(_libraryHandle, functionName), typeof(T));

            // _GetVersion is bound by itself ahead of every other export so that CheckVersion, on
            // the next line, can reach it; at that moment it is the only delegate this constructor
            // has assigned.
            _GetVersion = Bind<GetVersionDelegate>("burst_GetVersion");
            // CheckVersion runs before the remaining lookups, so if it throws, none of the later
            // exports is resolved. Among the fields this constructor fills, only _GetVersion is
            // set when it runs, so moving it further down would change which delegates it could
            // reach.
            CheckVersion();
            // From here on every line follows one pattern: a delegate type named after the field
            // plus Delegate, an export name of burst_ followed by the same word, and a field with
            // a leading underscore. GetDelegateForFunctionPointer does not compare the delegate
            // signature with the native function, so a delegate type whose parameters or calling
            // convention disagree with the export binds without error and fails only when it is
            // called.
            _GetLLVMMajorVersion = Bind<GetLLVMMajorVersionDelegate>("burst_GetLLVMMajorVersion");
            _GetStubArchitecture = Bind<GetStubArchitectureDelegate>("burst_GetStubArchitecture");
            // Create and destroy entries such as these two are bound in the same constructor run,
            // so any code that can reach one of them can also reach its matching partner.
            _CreateContext = Bind<CreateContextDelegate>("burst_CreateContext");
            _DestroyContext = Bind<DestroyContextDelegate>("burst_DestroyContext");
            // Binding only resolves addresses and calls nothing in the native library, so the
            // order of the module entries here, and of all entries after CheckVersion, has no
            // effect on native state; it matters only for readability.
            _BeginModule = Bind<BeginModuleDelegate>("burst_BeginModule");
            _EndModule = Bind<EndModuleDelegate>("burst_EndModule");
            _CloneModule = Bind<CloneModuleDelegate>("burst_CloneModule");
            _DestroyModule = Bind<DestroyModuleDelegate>("burst_DestroyModule");
            _CopyDebugInfoModule = Bind<CopyDebugInfoModuleDelegate>("burst_CopyDebugInfoModule");
            _GetSharedModule = Bind<GetSharedModuleDelegate>("burst_GetSharedModule");
            _DumpModule = Bind<DumpModuleDelegate>("burst_DumpModule");
            // Both error-handler entries are bound long before the final line calls
            // InstallErrorHandler, so that call finds _InstallErrorHandler and _RemoveErrorHandler
            // already assigned.
            _InstallErrorHandler = Bind<InstallErrorHandlerDelegate>("burst_InstallErrorHandler");
            _RemoveErrorHandler = Bind<RemoveErrorHandlerDelegate>("burst_RemoveErrorHandler");
            // Builtin, pointer, vector, array, function and pair types each come from a separate
            // export, while structs are bound as a create entry followed by begin-body, add-member
            // and end-body entries.
            _GetBuiltinType = Bind<GetBuiltinTypeDelegate>("burst_GetBuiltinType");
            _NewPointerType = Bind<NewPointerTypeDelegate>("burst_NewPointerType");
            _NewVectorType = Bind<NewVectorTypeDelegate>("burst_NewVectorType");
            _NewArrayType = Bind<NewArrayTypeDelegate>("burst_NewArrayType");
            _NewFunctionType = Bind<NewFunctionTypeDelegate>("burst_NewFunctionType");
            _CreatePairType = Bind<CreatePairTypeDelegate>("burst_CreatePairType");
            _CreateStruct = Bind<CreateStructDelegate>("burst_CreateStruct");
            _BeginStructBody = Bind<BeginStructBodyDelegate>("burst_BeginStructBody");
            _AddStructMember = Bind<AddStructMemberDelegate>("burst_AddStructMember");
            _EndStructBody = Bind<EndStructBodyDelegate>("burst_EndStructBody");
            // Type queries are bound next to the type builders; a native entry for every query
            // must exist in the library, because each Bind here is unconditional.
            _GetTypeOfValue = Bind<GetTypeOfValueDelegate>("burst_GetTypeOfValue");
            _IsVectorType = Bind<IsVectorTypeDelegate>("burst_IsVectorType");
            _GetArrayElementType = Bind<GetArrayElementTypeDelegate>("burst_GetArrayElementType");
            _GetArrayElementCount = Bind<GetArrayElementCountDelegate>("burst_GetArrayElementCount");
            _TypeAlignment = Bind<TypeAlignmentDelegate>("burst_TypeAlignment");
            _TypeAllocSize = Bind<TypeAllocSizeDelegate>("burst_TypeAllocSize");
            _DumpType = Bind<DumpTypeDelegate>("burst_DumpType");
            // Global string, byte-buffer and variable creation are three separate exports, each of
            // which must be present in the loaded library for construction to finish.
            _CreateGlobalString = Bind<CreateGlobalStringDelegate>("burst_CreateGlobalString");
            _CreateGlobalByteBuffer = Bind<CreateGlobalByteBufferDelegate>("burst_CreateGlobalByteBuffer");
            _CreateGlobalVariable = Bind<CreateGlobalVariableDelegate>("burst_CreateGlobalVariable");
            _ForEachModuleGlobal = Bind<ForEachModuleGlobalDelegate>("burst_ForEachModuleGlobal");
            _ClearGlobalVariableInitialiser = Bind<ClearGlobalVariableInitialiserDelegate>("burst_ClearGlobalVariableInitialiser");
            _CloneGlobals = Bind<CloneGlobalsDelegate>("burst_CloneGlobals");
            // Function declaration entries are bound as a begin and end pair with parameter,
            // attribute, name and metadata entries between them; the two entries whose names
            // mention the last parameter are bound like any other and receive no special handling
            // here.
            _BeginFunction = Bind<BeginFunctionDelegate>("burst_BeginFunction");
            _SetFunctionStackProtectorLevel = Bind<SetFunctionStackProtectorLevelDelegate>("burst_SetFunctionStackProtectorLevel");
            _AddFunctionParameter = Bind<AddFunctionParameterDelegate>("burst_AddFunctionParameter");
            _AddIntRangeAssumptionToLastParameter = Bind<AddIntRangeAssumptionToLastParameterDelegate>("burst_AddIntRangeAssumptionToLastParameter");
            _AddPointeeTypeToLastParameter = Bind<AddPointeeTypeToLastParameterDelegate>("burst_AddPointeeTypeToLastParameter");
            _SetFunctionLibraryAndName = Bind<SetFunctionLibraryAndNameDelegate>("burst_SetFunctionLibraryAndName");
            _AddInt64MetadataToFunction = Bind<AddInt64MetadataToFunctionDelegate>("burst_AddInt64MetadataToFunction");
            _EndFunction = Bind<EndFunctionDelegate>("burst_EndFunction");
            _RenameFunctionForOneDefinition = Bind<RenameFunctionForOneDefinitionDelegate>("burst_RenameFunctionForOneDefinition");
            // The function body has its own begin and end entries, separate from the declaration
            // pair bound above, so the two pairs resolve to different native functions.
            _BeginFunctionBody = Bind<BeginFunctionBodyDelegate>("burst_BeginFunctionBody");
            _EndFunctionBody = Bind<EndFunctionBodyDelegate>("burst_EndFunctionBody");
            _SetFunctionLinkage = Bind<SetFunctionLinkageDelegate>("burst_SetFunctionLinkage");
            _SetFunctionFloatMode = Bind<SetFunctionFloatModeDelegate>("burst_SetFunctionFloatMode");
            _DumpFunction = Bind<DumpFunctionDelegate>("burst_DumpFunction");
            _SetFunctionAttribute = Bind<SetFunctionAttributeDelegate>("burst_SetFunctionAttribute");
            _SetParameterAttribute = Bind<SetParameterAttributeDelegate>("burst_SetParameterAttribute");
            // Function cloning, lookup, renaming and signature-copying entries are all resolved
            // eagerly, so each of them must be exported even by a library whose callers never use
            // them.
            _CreateLocalVariable = Bind<CreateLocalVariableDelegate>("burst_CreateLocalVariable");
            _CloneFunctionInto = Bind<CloneFunctionIntoDelegate>("burst_CloneFunctionInto");
            _CloneFunctionWithoutBodyToModule = Bind<CloneFunctionWithoutBodyToModuleDelegate>("burst_CloneFunctionWithoutBodyToModule");
            _CopyFunctionLinkage = Bind<CopyFunctionLinkageDelegate>("burst_CopyFunctionLinkage");
            _FindFunctionByName = Bind<FindFunctionByNameDelegate>("burst_FindFunctionByName");
            _GetFunctionType = Bind<GetFunctionTypeDelegate>("burst_GetFunctionType");
            _GetFunctionTypeParameterCount = Bind<GetFunctionTypeParameterCountDelegate>("burst_GetFunctionTypeParameterCount");
            _SetFunctionName = Bind<SetFunctionNameDelegate>("burst_SetFunctionName");
            _DeleteFunctionBody = Bind<DeleteFunctionBodyDelegate>("burst_DeleteFunctionBody");
            _CopyFunctionSignature = Bind<CopyFunctionSignatureDelegate>("burst_CopyFunctionSignature");
            _SetGlobalVariableLinkage = Bind<SetGlobalVariableLinkageDelegate>("burst_SetGlobalVariableLinkage");
            _IsFunctionWithVoidReturnType = Bind<IsFunctionWithVoidReturnTypeDelegate>("burst_IsFunctionWithVoidReturnType");
            _GetMetaCount = Bind<GetMetaCountDelegate>("burst_GetMetaCount");
            _GetMetaIndex = Bind<GetMetaIndexDelegate>("burst_GetMetaIndex");
            // Control-flow entries cover labels, jumps, returns, switches and setjmp/longjmp-style
            // jumps; like every other line, each only captures a function pointer and has no
            // effect until invoked.
            _CreateLabel = Bind<CreateLabelDelegate>("burst_CreateLabel");
            _EmitLabel = Bind<EmitLabelDelegate>("burst_EmitLabel");
            _Goto = Bind<GotoDelegate>("burst_Goto");
            _GotoIfElse = Bind<GotoIfElseDelegate>("burst_GotoIfElse");
            _Return = Bind<ReturnDelegate>("burst_Return");
            _Unreachable = Bind<UnreachableDelegate>("burst_Unreachable");
            _CreateSwitch = Bind<CreateSwitchDelegate>("burst_CreateSwitch");
            _AddSwitchCase = Bind<AddSwitchCaseDelegate>("burst_AddSwitchCase");
            // Stack and frame pointer entries are bound as ordinary delegates; nothing in this
            // constructor treats them differently from the arithmetic entries below.
            _GetStackPointer = Bind<GetStackPointerDelegate>("burst_GetStackPointer");
            _GetFramePointer = Bind<GetFramePointerDelegate>("burst_GetFramePointer");
            _SetJump = Bind<SetJumpDelegate>("burst_SetJump");
            _LongJump = Bind<LongJumpDelegate>("burst_LongJump");
            _DumpValue = Bind<DumpValueDelegate>("burst_DumpValue");
            _DebugTrap = Bind<DebugTrapDelegate>("burst_DebugTrap");
            // Local and argument access is split into load, store and address-of entries, each
            // bound to its own field.
            _LoadLocal = Bind<LoadLocalDelegate>("burst_LoadLocal");
            _StoreLocal = Bind<StoreLocalDelegate>("burst_StoreLocal");
            _LoadLocalAddress = Bind<LoadLocalAddressDelegate>("burst_LoadLocalAddress");
            _LoadArgument = Bind<LoadArgumentDelegate>("burst_LoadArgument");
            // Each arithmetic and bitwise operation has its own export, so adding a new operation
            // means adding one more Bind line in this same pattern rather than changing an
            // existing one.
            _Add = Bind<AddDelegate>("burst_Add");
            _Sub = Bind<SubDelegate>("burst_Sub");
            _Mul = Bind<MulDelegate>("burst_Mul");
            _Div = Bind<DivDelegate>("burst_Div");
            _Rem = Bind<RemDelegate>("burst_Rem");
            _And = Bind<AndDelegate>("burst_And");
            _Or = Bind<OrDelegate>("burst_Or");
            _Xor = Bind<XorDelegate>("burst_Xor");
            _Not = Bind<NotDelegate>("burst_Not");
            _Neg = Bind<NegDelegate>("burst_Neg");
            _ShiftRight = Bind<ShiftRightDelegate>("burst_ShiftRight");
            _ShiftLeft = Bind<ShiftLeftDelegate>("burst_ShiftLeft");
            // All six comparison operators are bound individually; none is derived from another
            // here, so each needs its own native export.
            _CompareLessOrEqual = Bind<CompareLessOrEqualDelegate>("burst_CompareLessOrEqual");
            _CompareLessThan = Bind<CompareLessThanDelegate>("burst_CompareLessThan");
            _CompareEqual = Bind<CompareEqualDelegate>("burst_CompareEqual");
            _CompareNotEqual = Bind<CompareNotEqualDelegate>("burst_CompareNotEqual");
            _CompareGreaterOrEqual = Bind<CompareGreaterOrEqualDelegate>("burst_CompareGreaterOrEqual");
            _CompareGreaterThan = Bind<CompareGreaterThanDelegate>("burst_CompareGreaterThan");
            // Bit casts, value conversions, the two one-bit boolean conversions and the
            // pointer/integer conversions are separate exports with separate delegate types.
            _BitCastTo = Bind<BitCastToDelegate>("burst_BitCastTo");
            _ConvertTo = Bind<ConvertToDelegate>("burst_ConvertTo");
            _ConvertToBool1 = Bind<ConvertToBool1Delegate>("burst_ConvertToBool1");
            _ConvertBool1To = Bind<ConvertBool1ToDelegate>("burst_ConvertBool1To");
            _PointerToInt = Bind<PointerToIntDelegate>("burst_PointerToInt");
            _IntToPointer = Bind<IntToPointerDelegate>("burst_IntToPointer");
            _SizeOf = Bind<SizeOfDelegate>("burst_SizeOf");
            _Select = Bind<SelectDelegate>("burst_Select");
            _GetElementAddress = Bind<GetElementAddressDelegate>("burst_GetElementAddress");
            // Memory load and store, along with aggregate extract and insert, are bound as
            // independent entries.
            _Load = Bind<LoadDelegate>("burst_Load");
            _Store = Bind<StoreDelegate>("burst_Store");
            _ExtractFromAggregate = Bind<ExtractFromAggregateDelegate>("burst_ExtractFromAggregate");
            _InsertIntoAggregate = Bind<InsertIntoAggregateDelegate>("burst_InsertIntoAggregate");
            // Constants get one export per kind, separating signed and unsigned integers and
            // 32-bit and 64-bit floats, because each delegate type takes a different managed
            // parameter type.
            _UndefValue = Bind<UndefValueDelegate>("burst_UndefValue");
            _ConstantBool = Bind<ConstantBoolDelegate>("burst_ConstantBool");
            _ConstantInt = Bind<ConstantIntDelegate>("burst_ConstantInt");
            _ConstantUInt = Bind<ConstantUIntDelegate>("burst_ConstantUInt");
            _ConstantFloat32 = Bind<ConstantFloat32Delegate>("burst_ConstantFloat32");
            _ConstantFloat64 = Bind<ConstantFloat64Delegate>("burst_ConstantFloat64");
            _ConstantZero = Bind<ConstantZeroDelegate>("burst_ConstantZero");
            _MetadataString = Bind<MetadataStringDelegate>("burst_MetadataString");
            // Constant aggregates use a begin, add-value and end triple, bound in that sequence
            // for readability only.
            _BeginConstantAggregate = Bind<BeginConstantAggregateDelegate>("burst_BeginConstantAggregate");
            _AddConstantAggregateValue = Bind<AddConstantAggregateValueDelegate>("burst_AddConstantAggregateValue");
            _EndConstantAggregate = Bind<EndConstantAggregateDelegate>("burst_EndConstantAggregate");
            // Direct and indirect calls have separate begin entries but share the same
            // add-argument and end-call entries bound right after them.
            _BeginCall = Bind<BeginCallDelegate>("burst_BeginCall");
            _BeginIndirectCall = Bind<BeginIndirectCallDelegate>("burst_BeginIndirectCall");
            _AddCallArgument = Bind<AddCallArgumentDelegate>("burst_AddCallArgument");
            _AddReturnIntRangeAssumptionToCall = Bind<AddReturnIntRangeAssumptionToCallDelegate>("burst_AddReturnIntRangeAssumptionToCall");
            _EndCall = Bind<EndCallDelegate>("burst_EndCall");
            _CopyFunctionAttributesToCall = Bind<CopyFunctionAttributesToCallDelegate>("burst_CopyFunctionAttributesToCall");
            // Memcpy, Memcmp, Memmove and Memset each map to their own export rather than to one
            // generic memory entry.
            _Memcpy = Bind<MemcpyDelegate>("burst_Memcpy");
            _Memcmp = Bind<MemcmpDelegate>("burst_Memcmp");
            _Memmove = Bind<MemmoveDelegate>("burst_Memmove");
            _Memset = Bind<MemsetDelegate>("burst_Memset");
            // Alloca is bound alongside the atomic operations; the atomic entries include both a
            // compare-exchange and a standalone memory barrier.
            _Alloca = Bind<AllocaDelegate>("burst_Alloca");
            _AtomicAdd = Bind<AtomicAddDelegate>("burst_AtomicAdd");
            _AtomicSub = Bind<AtomicSubDelegate>("burst_AtomicSub");
            _AtomicExchange = Bind<AtomicExchangeDelegate>("burst_AtomicExchange");
            _AtomicCompareExchange = Bind<AtomicCompareExchangeDelegate>("burst_AtomicCompareExchange");
            _AtomicMemoryBarrier = Bind<AtomicMemoryBarrierDelegate>("burst_AtomicMemoryBarrier");
            // The math intrinsic entries run through copysign in one unbroken block, and every one
            // of them is resolved even if a caller never emits that function, so the library must
            // provide all of them.
            _Intrinsic_acos = Bind<Intrinsic_acosDelegate>("burst_Intrinsic_acos");
            _Intrinsic_acosh = Bind<Intrinsic_acoshDelegate>("burst_Intrinsic_acosh");
            _Intrinsic_asin = Bind<Intrinsic_asinDelegate>("burst_Intrinsic_asin");
            _Intrinsic_asinh = Bind<Intrinsic_asinhDelegate>("burst_Intrinsic_asinh");
            _Intrinsic_atan = Bind<Intrinsic_atanDelegate>("burst_Intrinsic_atan");
            _Intrinsic_atan2 = Bind<Intrinsic_atan2Delegate>("burst_Intrinsic_atan2");
            _Intrinsic_atanh = Bind<Intrinsic_atanhDelegate>("burst_Intrinsic_atanh");
            _Intrinsic_cbrt = Bind<Intrinsic_cbrtDelegate>("burst_Intrinsic_cbrt");
            _Intrinsic_ceil = Bind<Intrinsic_ceilDelegate>("burst_Intrinsic_ceil");
            _Intrinsic_cos = Bind<Intrinsic_cosDelegate>("burst_Intrinsic_cos");
            _Intrinsic_cosh = Bind<Intrinsic_coshDelegate>("burst_Intrinsic_cosh");
            _Intrinsic_cospi = Bind<Intrinsic_cospiDelegate>("burst_Intrinsic_cospi");
            _Intrinsic_erfc = Bind<Intrinsic_erfcDelegate>("burst_Intrinsic_erfc");
            _Intrinsic_erf = Bind<Intrinsic_erfDelegate>("burst_Intrinsic_erf");
            _Intrinsic_exp10 = Bind<Intrinsic_exp10Delegate>("burst_Intrinsic_exp10");
            _Intrinsic_exp2 = Bind<Intrinsic_exp2Delegate>("burst_Intrinsic_exp2");
            _Intrinsic_exp = Bind<Intrinsic_expDelegate>("burst_Intrinsic_exp");
            _Intrinsic_expm1 = Bind<Intrinsic_expm1Delegate>("burst_Intrinsic_expm1");
            _Intrinsic_fdim = Bind<Intrinsic_fdimDelegate>("burst_Intrinsic_fdim");
            _Intrinsic_floor = Bind<Intrinsic_floorDelegate>("burst_Intrinsic_floor");
            _Intrinsic_fma = Bind<Intrinsic_fmaDelegate>("burst_Intrinsic_fma");
            _Intrinsic_mad = Bind<Intrinsic_madDelegate>("burst_Intrinsic_mad");
            _Intrinsic_fmod = Bind<Intrinsic_fmodDelegate>("burst_Intrinsic_fmod");
            _Intrinsic_frfrexp = Bind<Intrinsic_frfrexpDelegate>("burst_Intrinsic_frfrexp");
            _Intrinsic_hypot = Bind<Intrinsic_hypotDelegate>("burst_Intrinsic_hypot");
            _Intrinsic_ldexp = Bind<Intrinsic_ldexpDelegate>("burst_Intrinsic_ldexp");
            _Intrinsic_lgamma = Bind<Intrinsic_lgammaDelegate>("burst_Intrinsic_lgamma");
            _Intrinsic_log10 = Bind<Intrinsic_log10Delegate>("burst_Intrinsic_log10");
            _Intrinsic_log1p = Bind<Intrinsic_log1pDelegate>("burst_Intrinsic_log1p");
            _Intrinsic_log = Bind<Intrinsic_logDelegate>("burst_Intrinsic_log");
            _Intrinsic_log2 = Bind<Intrinsic_log2Delegate>("burst_Intrinsic_log2");
            _Intrinsic_ilogb = Bind<Intrinsic_ilogbDelegate>("burst_Intrinsic_ilogb");
            _Intrinsic_nextafter = Bind<Intrinsic_nextafterDelegate>("burst_Intrinsic_nextafter");
            _Intrinsic_pow = Bind<Intrinsic_powDelegate>("burst_Intrinsic_pow");
            _Intrinsic_rint = Bind<Intrinsic_rintDelegate>("burst_Intrinsic_rint");
            _Intrinsic_round = Bind<Intrinsic_roundDelegate>("burst_Intrinsic_round");
            _Intrinsic_sin = Bind<Intrinsic_sinDelegate>("burst_Intrinsic_sin");
            _Intrinsic_sincos = Bind<Intrinsic_sincosDelegate>("burst_Intrinsic_sincos");
            _Intrinsic_sinh = Bind<Intrinsic_sinhDelegate>("burst_Intrinsic_sinh");
            _Intrinsic_sinpi = Bind<Intrinsic_sinpiDelegate>("burst_Intrinsic_sinpi");
            _Intrinsic_sqrt = Bind<Intrinsic_sqrtDelegate>("burst_Intrinsic_sqrt");
            _Intrinsic_tan = Bind<Intrinsic_tanDelegate>("burst_Intrinsic_tan");
            _Intrinsic_tanh = Bind<Intrinsic_tanhDelegate>("burst_Intrinsic_tanh");
            _Intrinsic_tgamma = Bind<Intrinsic_tgammaDelegate>("burst_Intrinsic_tgamma");
            _Intrinsic_trunc = Bind<Intrinsic_truncDelegate>("burst_Intrinsic_trunc");
            _Intrinsic_sign = Bind<Intrinsic_signDelegate>("burst_Intrinsic_sign");
            _Intrinsic_copysign = Bind<Intrinsic_copysignDelegate>("burst_Intrinsic_copysign");
            // Min and max come in several variants, including separate unsigned ones and
            // num-suffixed ones, each bound to a distinct export with no fallback between them.
            _Intrinsic_max = Bind<Intrinsic_maxDelegate>("burst_Intrinsic_max");
            _Intrinsic_maxnum = Bind<Intrinsic_maxnumDelegate>("burst_Intrinsic_maxnum");
            _Intrinsic_maxUnsigned = Bind<Intrinsic_maxUnsignedDelegate>("burst_Intrinsic_maxUnsigned");
            _Intrinsic_min = Bind<Intrinsic_minDelegate>("burst_Intrinsic_min");
            _Intrinsic_minnum = Bind<Intrinsic_minnumDelegate>("burst_Intrinsic_minnum");
            _Intrinsic_minUnsigned = Bind<Intrinsic_minUnsignedDelegate>("burst_Intrinsic_minUnsigned");
            _Intrinsic_abs = Bind<Intrinsic_absDelegate>("burst_Intrinsic_abs");
            // Horizontal vector reductions and tests such as dot, cmax, cmin, csum, any and all
            // are bound as separate intrinsics, with unsigned variants for cmax and cmin.
            _Intrinsic_dot = Bind<Intrinsic_dotDelegate>("burst_Intrinsic_dot");
            _Intrinsic_cmax = Bind<Intrinsic_cmaxDelegate>("burst_Intrinsic_cmax");
            _Intrinsic_cmaxUnsigned = Bind<Intrinsic_cmaxUnsignedDelegate>("burst_Intrinsic_cmaxUnsigned");
            _Intrinsic_cmin = Bind<Intrinsic_cminDelegate>("burst_Intrinsic_cmin");
            _Intrinsic_cminUnsigned = Bind<Intrinsic_cminUnsignedDelegate>("burst_Intrinsic_cminUnsigned");
            _Intrinsic_bitmask = Bind<Intrinsic_bitmaskDelegate>("burst_Intrinsic_bitmask");
            _Intrinsic_csum = Bind<Intrinsic_csumDelegate>("burst_Intrinsic_csum");
            _Intrinsic_any = Bind<Intrinsic_anyDelegate>("burst_Intrinsic_any");
            _Intrinsic_all = Bind<Intrinsic_allDelegate>("burst_Intrinsic_all");
            _Intrinsic_compress = Bind<Intrinsic_compressDelegate>("burst_Intrinsic_compress");
            _Intrinsic_popcount = Bind<Intrinsic_popcountDelegate>("burst_Intrinsic_popcount");
            _Intrinsic_lzcnt = Bind<Intrinsic_lzcntDelegate>("burst_Intrinsic_lzcnt");
            _Intrinsic_tzcnt = Bind<Intrinsic_tzcntDelegate>("burst_Intrinsic_tzcnt");
            // Entries whose names point at one processor family are still bound unconditionally,
            // so the loaded library has to export them on every platform where this constructor
            // runs.
            _Intrinsic_x86getcsr = Bind<Intrinsic_x86getcsrDelegate>("burst_Intrinsic_x86getcsr");
            _Intrinsic_x86setcsr = Bind<Intrinsic_x86setcsrDelegate>("burst_Intrinsic_x86setcsr");
            // The five byname entries differ only in their numeric suffix and delegate type, and
            // each one is bound to its own field.
            _Intrinsic_byname0 = Bind<Intrinsic_byname0Delegate>("burst_Intrinsic_byname0");
            _Intrinsic_byname1 = Bind<Intrinsic_byname1Delegate>("burst_Intrinsic_byname1");
            _Intrinsic_byname2 = Bind<Intrinsic_byname2Delegate>("burst_Intrinsic_byname2");
            _Intrinsic_byname3 = Bind<Intrinsic_byname3Delegate>("burst_Intrinsic_byname3");
            _Intrinsic_byname4 = Bind<Intrinsic_byname4Delegate>("burst_Intrinsic_byname4");
            // Optimisation-hint intrinsics for aliasing, vectorisation, branch likelihood and
            // assumptions are resolved exactly like the computational ones, so a missing hint
            // export stops construction just as a missing arithmetic export would.
            _Intrinsic_expectAlias = Bind<Intrinsic_expectAliasDelegate>("burst_Intrinsic_expectAlias");
            _Intrinsic_expectNoAlias = Bind<Intrinsic_expectNoAliasDelegate>("burst_Intrinsic_expectNoAlias");
            _Intrinsic_pause = Bind<Intrinsic_pauseDelegate>("burst_Intrinsic_pause");
            _Intrinsic_prefetch = Bind<Intrinsic_prefetchDelegate>("burst_Intrinsic_prefetch");
            _Intrinsic_expectVectorized = Bind<Intrinsic_expectVectorizedDelegate>("burst_Intrinsic_expectVectorized");
            _Intrinsic_expectNotVectorized = Bind<Intrinsic_expectNotVectorizedDelegate>("burst_Intrinsic_expectNotVectorized");
            _Intrinsic_likely = Bind<Intrinsic_likelyDelegate>("burst_Intrinsic_likely");
            _Intrinsic_unlikely = Bind<Intrinsic_unlikelyDelegate>("burst_Intrinsic_unlikely");
            _Intrinsic_assume = Bind<Intrinsic_assumeDelegate>("burst_Intrinsic_assume");
            _Intrinsic_is_constant = Bind<Intrinsic_is_constantDelegate>("burst_Intrinsic_is_constant");
            // Only the and and or atomics are bound under the intrinsic naming; the add, sub and
            // exchange atomics were bound earlier under plain names, so both naming styles must be
            // kept when editing.
            _Intrinsic_atomic_and = Bind<Intrinsic_atomic_andDelegate>("burst_Intrinsic_atomic_and");
            _Intrinsic_atomic_or = Bind<Intrinsic_atomic_orDelegate>("burst_Intrinsic_atomic_or");
            // Vector component access and shuffles each have a plain and a Fixed variant, bound as
            // separate exports and separate fields.
            _VectorGetComponent = Bind<VectorGetComponentDelegate>("burst_VectorGetComponent");
            _VectorGetComponentFixed = Bind<VectorGetComponentFixedDelegate>("burst_VectorGetComponentFixed");
            _VectorSetComponent = Bind<VectorSetComponentDelegate>("burst_VectorSetComponent");
            _VectorSetComponentFixed = Bind<VectorSetComponentFixedDelegate>("burst_VectorSetComponentFixed");
            _VectorShuffle = Bind<VectorShuffleDelegate>("burst_VectorShuffle");
            _VectorShuffleFixed = Bind<VectorShuffleFixedDelegate>("burst_VectorShuffleFixed");
            _ConvertToVector = Bind<ConvertToVectorDelegate>("burst_ConvertToVector");
            // Target-machine entries include creation, destruction and attaching a machine to a
            // module; creation and destruction are both bound so either can be reached wherever
            // the other is.
            _GetTargetCpuFromHost = Bind<GetTargetCpuFromHostDelegate>("burst_GetTargetCpuFromHost");
            _CreateTargetMachine = Bind<CreateTargetMachineDelegate>("burst_CreateTargetMachine");
            _DestroyTargetMachine = Bind<DestroyTargetMachineDelegate>("burst_DestroyTargetMachine");
            _SetTargetMachineForModule = Bind<SetTargetMachineForModuleDelegate>("burst_SetTargetMachineForModule");
            // Module finalisation, static-linkage adjustment, verification, reading, writing,
            // printing, optimisation and cleanup are all bound here, and none of them is called
            // during construction.
            _FinalizeModule = Bind<FinalizeModuleDelegate>("burst_FinalizeModule");
            _ModifyModuleForStaticLinkage = Bind<ModifyModuleForStaticLinkageDelegate>("burst_ModifyModuleForStaticLinkage");
            _CrossVerifyModulesForDispatch = Bind<CrossVerifyModulesForDispatchDelegate>("burst_CrossVerifyModulesForDispatch");
            _VerifyModule = Bind<VerifyModuleDelegate>("burst_VerifyModule");
            _ReadModule = Bind<ReadModuleDelegate>("burst_ReadModule");
            _WriteModule = Bind<WriteModuleDelegate>("burst_WriteModule");
            _PrintModule = Bind<PrintModuleDelegate>("burst_PrintModule");
            _OptimizeModule = Bind<OptimizeModuleDelegate>("burst_OptimizeModule");
            _CleanupModule = Bind<CleanupModuleDelegate>("burst_CleanupModule");
            _PrintModuleAssembly = Bind<PrintModuleAssemblyDelegate>("burst_PrintModuleAssembly");
            _GetExternalFunctionsInModule = Bind<GetExternalFunctionsInModuleDelegate>("burst_GetExternalFunctionsInModule");
            _WriteModuleObjectToMemory = Bind<WriteModuleObjectToMemoryDelegate>("burst_WriteModuleObjectToMemory");
            // JIT entries cover creation, registration of modules and external functions,
            // compiling a function and destruction, with creation and destruction bound in the
            // same run.
            _CreateJIT = Bind<CreateJITDelegate>("burst_CreateJIT");
            _JITRegisterModule = Bind<JITRegisterModuleDelegate>("burst_JITRegisterModule");
            _JITRegisterExternalFunction = Bind<JITRegisterExternalFunctionDelegate>("burst_JITRegisterExternalFunction");
            _JITCompileFunction = Bind<JITCompileFunctionDelegate>("burst_JITCompileFunction");
            _DestroyJIT = Bind<DestroyJITDelegate>("burst_DestroyJIT");
            // Native memory allocation and freeing are bound together with the JitWrite entry
            // between them.
            _AllocateMemory = Bind<AllocateMemoryDelegate>("burst_AllocateMemory");
            _JitWrite = Bind<JitWriteDelegate>("burst_JitWrite");
            _FreeMemory = Bind<FreeMemoryDelegate>("burst_FreeMemory");
            // Debug type entries closely mirror the ordinary type builders bound earlier,
            // including the create, begin-body, add-member and end-body sequence for structs.
            _GetDebugBuiltinType = Bind<GetDebugBuiltinTypeDelegate>("burst_GetDebugBuiltinType");
            _NewDebugPointerType = Bind<NewDebugPointerTypeDelegate>("burst_NewDebugPointerType");
            _NewDebugVectorType = Bind<NewDebugVectorTypeDelegate>("burst_NewDebugVectorType");
            _NewDebugArrayType = Bind<NewDebugArrayTypeDelegate>("burst_NewDebugArrayType");
            _CreateDebugPairType = Bind<CreateDebugPairTypeDelegate>("burst_CreateDebugPairType");
            _CreateDebugStruct = Bind<CreateDebugStructDelegate>("burst_CreateDebugStruct");
            _BeginDebugStructBody = Bind<BeginDebugStructBodyDelegate>("burst_BeginDebugStructBody");
            _AddDebugStructMember = Bind<AddDebugStructMemberDelegate>("burst_AddDebugStructMember");
            _EndDebugStructBody = Bind<EndDebugStructBodyDelegate>("burst_EndDebugStructBody");
            // Debug functions use the same begin, add-parameter and end shape as ordinary function
            // declarations, through their own distinct exports.
            _BeginDebugFunction = Bind<BeginDebugFunctionDelegate>("burst_BeginDebugFunction");
            _AddDebugFunctionParameter = Bind<AddDebugFunctionParameterDelegate>("burst_AddDebugFunctionParameter");
            _EndDebugFunction = Bind<EndDebugFunctionDelegate>("burst_EndDebugFunction");
            _CreateDebugLocalVariable = Bind<CreateDebugLocalVariableDelegate>("burst_CreateDebugLocalVariable");
            // Debug modules have create, finalize and destroy entries, bound next to the entries
            // for lexical blocks, files and the current debug location.
            _CreateDebugModule = Bind<CreateDebugModuleDelegate>("burst_CreateDebugModule");
            _FinalizeDebugModule = Bind<FinalizeDebugModuleDelegate>("burst_FinalizeDebugModule");
            _CreateDebugLexicalBlock = Bind<CreateDebugLexicalBlockDelegate>("burst_CreateDebugLexicalBlock");
            _CreateDebugFile = Bind<CreateDebugFileDelegate>("burst_CreateDebugFile");
            _SetCurrentDebugLocation = Bind<SetCurrentDebugLocationDelegate>("burst_SetCurrentDebugLocation");
            _DestroyDebugModule = Bind<DestroyDebugModuleDelegate>("burst_DestroyDebugModule");
            // These entries are bound with the same unconditional lookup as everything else, so
            // their exports must be present as well.
            _MirrorParametersToStackSlot = Bind<MirrorParametersToStackSlotDelegate>("burst_MirrorParametersToStackSlot");
            _RegisterFrameInfo = Bind<RegisterFrameInfoDelegate>("burst_RegisterFrameInfo");
            _EnableContextSavePassForModule = Bind<EnableContextSavePassForModuleDelegate>("burst_EnableContextSavePassForModule");
            _AbortTrampoline = Bind<AbortTrampolineDelegate>("burst_AbortTrampoline");
            // Link and LinkSanitizeArgs are bound no matter what IsLinkingSupported would report,
            // because no entry is called while binding; only callers decide whether linking is
            // used.
            _IsLinkingSupported = Bind<IsLinkingSupportedDelegate>("burst_IsLinkingSupported");
            _LinkSanitizeArgs = Bind<LinkSanitizeArgsDelegate>("burst_LinkSanitizeArgs");
            _Link = Bind<LinkDelegate>("burst_Link");
            // _BindTypeAndDebugType and _CreateArchive are the last exports resolved, after which
            // every delegate field assigned in this constructor is set.
            _BindTypeAndDebugType = Bind<BindTypeAndDebugTypeDelegate>("burst_BindTypeAndDebugType");
            _CreateArchive = Bind<CreateArchiveDelegate>("burst_CreateArchive");
            // InstallErrorHandler is the first call made after binding finishes, so anything it
            // reaches through these fields is already assigned; if any Bind above throws, this
            // line never runs.
            InstallErrorHandler();
        }
    }
}
