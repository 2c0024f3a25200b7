/*
 * Bit flags for pointer interactions; the power-of-two values let several kinds combine in one
 * value.
 */
using System;

[Flags]
public enum InteractionType
{
    PointerEnter = 1,
    PointerExit = 2,
    BeginDrag = 4,
    Drag = 8,
    EndDrag = 16,
    Drop = 32,
    PointerDown = 64,
    PointerUp = 128
}
