/*
 * Declares three enums for dosage forms, schedule levels and flags. None of the members sets an
 * explicit value, so each member's underlying integer is its zero-based position.
 */
using System;

namespace ECManager
{
    public enum DosageForms
    {
        Tablet,
        Capsule,
        Crushable,
        Powder,
        Granules,
        Solution,
        Suspension,
        Emulsion,
        Aerosol,
        Gel,
        Paste,
        Ointment,
        Cream,
        Shampoo,
        Lotion,
        Suppository,
        Pessary,
        Injection,
        Ampoule,
        Cartridge,
        MeteredDoseInhaler
    }

    public enum Schedule
    {
        S0,
        S1,
        S2,
        S3,
        S4,
        S5,
        S6
    }

    /// <summary>
    /// Without a [Flags] attribute these are the values 0 and 1, so Section21 is the default and
    /// OR-ing both gives Restricted's value.
    /// </summary>
    public enum Flags
    {
        Section21,
        Restricted
    }
}
