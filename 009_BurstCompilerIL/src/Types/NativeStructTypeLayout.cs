/*
 * Builds a struct's field layout step by step and then freezes it into a lookup from original
 * field indices to positions in the field list. Adding or inserting a field grows Size by that
 * field's size, and only default-kind fields can raise the alignments. SortFields orders fields by
 * offset, and padding adds raw bytes to Size. Complete sets the final size and builds the lookup,
 * so it must come after any sorting or insertion, because the lookup stores list positions.
 */
using System;
using System.Collections.Generic;

namespace Burst.Compiler.IL.Types
{
    public class NativeStructTypeLayout
    {
        private static readonly FieldOffsetComparer FieldComparer = new FieldOffsetComparer();

        private readonly List<NativeFieldInfo> _memberFields;
        /// <summary>
        /// Maps each original field index to the position of the field that covers it, or -1 if
        /// none does; it stays null until Complete runs.
        /// </summary>
        private int[] _remappedLookup;

        public uint Size { get; private set; }

        public uint Alignment { get; private set; }

        public uint NaturalAlignment { get; private set; }

        public NativeStructTypeLayout()
        {
            _memberFields = new List<NativeFieldInfo>();
            _remappedLookup = null;
            Alignment = 1;
            NaturalAlignment = 1;
        }

        public IReadOnlyList<NativeFieldInfo> Fields => _memberFields;

        public bool IsPacked { get; internal set; }

        public bool IsCompleted { get; private set; }

        /// <summary>
        /// Overwrites the accumulated Size with finalSize, then builds the lookup in two passes,
        /// first sizing it by the largest original index and then filling it.
        /// </summary>
        public void Complete(uint finalSize)
        {
            Size = finalSize;
            int maxIndex = 0;
            for (var i = 0; i < _memberFields.Count; i++)
            {
                var info = _memberFields[i];
                foreach (var originalFieldInfo in info.OriginalFields)
                {
                    var originalIndex = originalFieldInfo.OriginalIndex;
                    maxIndex = Math.Max(maxIndex, originalIndex);
                }
            }

            // For example, field 0 covering original indices 0 and 2 and field 1 covering index 3
            // give length 4 and lookup [0, -1, 0, 1].
            _remappedLookup = new int[maxIndex + 1];
            for (int i = 0; i < _remappedLookup.Length; i++)
            {
                // -1 marks original indices that no field covers.
                _remappedLookup[i] = -1;
            }

            for (var i = 0; i < _memberFields.Count; i++)
            {
                var info = _memberFields[i];
                foreach (var originalFieldInfo in info.OriginalFields)
                {
                    var originalIndex = originalFieldInfo.OriginalIndex;
                    // If two fields claim the same original index, the later position wins.
                    _remappedLookup[originalIndex] = i;
                }
            }

            IsCompleted = true;
        }

        /// <summary>
        /// Sorts by ascending Offset, which invalidates any lookup already built by Complete.
        /// </summary>
        public void SortFields()
        {            
            _memberFields.Sort(FieldComparer);
        }

        public void AddImplicitPadding(uint paddingSize)
        {
            Size += paddingSize;
        }

        public void AddField(NativeFieldInfo fieldInfo)
        {
            _memberFields.Add(fieldInfo);
            AddFieldHelper(fieldInfo);
        }

        public void InsertField(int index, NativeFieldInfo fieldInfo)
        {
            _memberFields.Insert(index, fieldInfo);
            AddFieldHelper(fieldInfo);
        }

        /// <summary>
        /// Every field adds its size, but alignments only ever rise and only from default-kind
        /// fields, so other kinds leave both at their current values.
        /// </summary>
        private void AddFieldHelper(NativeFieldInfo fieldInfo)
        {
            Size += fieldInfo.FieldSize;
            if (fieldInfo.FieldKind == NativeFieldInfo.Kind.Default)
            {
                if (fieldInfo.TypeAlignment > Alignment)
                {
                    Alignment = fieldInfo.TypeAlignment;
                }

                if (fieldInfo.NaturalTypeAlignment > NaturalAlignment)
                {
                    NaturalAlignment = fieldInfo.NaturalTypeAlignment;
                }
            }
        }

        /// <summary>
        /// Works only after Complete; indices at or past the lookup length, or mapped to -1, return
        /// false with a null field and index -1.
        /// </summary>
        internal bool TryGetFieldInfo(int originalIndex, out NativeFieldInfo fieldInfo, out int actualIndex)
        {
            actualIndex = -1;
            if (originalIndex < _remappedLookup.Length)
            {
                actualIndex = _remappedLookup[originalIndex];
            }

            if (actualIndex != -1)
            {
                fieldInfo = _memberFields[actualIndex];
                return true;
            }

            fieldInfo = null;
            return false;
        }

        private sealed class FieldOffsetComparer : IComparer<NativeFieldInfo>
        {
            public int Compare(NativeFieldInfo x, NativeFieldInfo y)
            {
                return x.Offset.CompareTo(y.Offset);
            }
        }
    }
}
