/*
 * A generator of the board: a slot where new chips come in. The events' match-3 parts hear each
 * chip's coming (GenerationHandler: a handler that puts its own piece in the slot answers true).
 */
using System;

namespace Match3Engine
{
    public class SlotGenerator
    {
        public static Func<SlotGenerator, bool> GenerationHandler;

        public Slot slot;
    }
}
