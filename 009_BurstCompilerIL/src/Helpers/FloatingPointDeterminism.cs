using System;
using Burst.Backend;

namespace Burst.Compiler.IL.Helpers
{
    /// <summary>
    /// Answers which CPUs, platforms and FTZ state apply, and emits code that saves, sets and
    /// restores flush-to-zero.
    /// </summary>
    internal static class FloatingPointDeterminism
    {
        public static bool IsFloatingPointDeterminismSupported(this TargetCpu targetCpu)
        {
            // Only ARM64 and x64 have FTZ emission below, so no other CPU reports support.
            return targetCpu.IsARM64() || targetCpu.IsX64();
        }

        public static bool IsFlushToZeroMandated(this TargetPlatform targetPlatform)
        {
            switch (targetPlatform)
            {
                case TargetPlatform.macOS_x64:
                case TargetPlatform.Windows_x64:
                case TargetPlatform.Linux_x64:
                case TargetPlatform.Lumin_x64:
                case TargetPlatform.Android_x64:
                case TargetPlatform.macOS_ARM64:
                case TargetPlatform.Windows_ARM64:
                case TargetPlatform.Linux_ARM64:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Every platform listed here is also in IsFlushToZeroMandated.
        /// </summary>
        public static bool IsFlushToZeroImplicitlyEnabled(this TargetPlatform targetPlatform)
        {
            switch (targetPlatform)
            {
                case TargetPlatform.Android_x64:
                case TargetPlatform.macOS_ARM64:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns the control state read before FTZ was set. Pass it unchanged to ResetFlushToZero
        /// with the same targetCpu to restore the caller's mode.
        /// </summary>
        public static Value EnableFlushToZero(this ExtendedCompilerBackend backend, FunctionBodyBuilder builder, TargetCpu targetCpu)
        {
            if (targetCpu.IsARM64())
            {
                // Get the current FPCR state.
                var fpcr = backend.Intrinsic_byname0(builder, "burst_armneon_get_fpcr", -1, 0, 0, default(TypeHandle));

                // Modify the FPCR state to enable FTZ (Flush-To-Zero).
                var fpcrModified = backend.Or(builder, fpcr, backend.ConstUInt64(0x1000000UL));

                // Write the FPCR state back to the system.
                backend.Intrinsic_byname1(builder, "burst_armneon_set_fpcr", fpcrModified, -1, 0, 0, default(TypeHandle));

                // The unmodified FPCR value, so the restore undoes only this change.
                return fpcr;
            }

            // MXCSR can only be read and written through memory via stmxcsr and ldmxcsr, hence the
            // stack slot.
            if (targetCpu.IsX64())
            {
                // Allocate a location to store the MXCSR register state.
                var mxcr = backend.Alloca(builder, backend.Int64, backend.ConstUInt64(4), false);

                // Get the current MXCSR register state and store it in 'mxcr'.
                backend.Intrinsic_byname1(builder, "llvm.x86.sse.stmxcsr", mxcr, -1, 0, 0, default(TypeHandle));

                // Load the current MXCSR register state.
                var mxcrState = backend.Load(builder, backend.UInt32, mxcr, 4, false, false, false, false);

                // Modify the MXCSR register state to enable FTZ (Flush-To-Zero).
                var mxcrStateModified = backend.Or(builder, mxcrState, backend.ConstUInt32(0x8000U));

                // Write the MXCSR register state back to the system.
                backend.Store(builder, mxcr, mxcrStateModified, 1, false);
                // The emitted ldmxcsr must come after the store, or the old flags are reloaded.
                backend.Intrinsic_byname1(builder, "llvm.x86.sse.ldmxcsr", mxcr, -1, 0, 0, default(TypeHandle));

                // A 32-bit value on x64 but the FPCR value on ARM64, so the caller must not mix
                // targets.
                return mxcrState;
            }

            // Emission fails at compile time rather than silently leaving denormals unflushed.
            throw new InvalidOperationException($"Cannot enable FTZ on target cpu '{targetCpu}'.");
        }

        /// <summary>
        /// Does nothing on targets other than ARM64 and x64, unlike EnableFlushToZero, which
        /// throws.
        /// </summary>
        public static void ResetFlushToZero(this ExtendedCompilerBackend backend, FunctionBodyBuilder builder, TargetCpu targetCpu, Value state)
        {
            if (targetCpu.IsARM64())
            {
                // Write the FPCR state back to the system.
                backend.Intrinsic_byname1(builder, "burst_armneon_set_fpcr", state, -1, 0, 0, default(TypeHandle));
            }

            // Rebuilds a memory slot because ldmxcsr takes an address, not a value.
            if (targetCpu.IsX64())
            {
                // Allocate a location to store the MXCSR register state.
                var mxcr = backend.Alloca(builder, backend.Int64, backend.ConstInt64(4), false);

                // Store the MXCSR register state to memory.
                backend.Store(builder, mxcr, state, 1, false);

                // Restore the MXCSR register state.
                backend.Intrinsic_byname1(builder, "llvm.x86.sse.ldmxcsr", mxcr, -1, 0, 0, default(TypeHandle));
            }
        }
    }
}
