/*
 * Holds the code strings compared against production state codes read from the database; each
 * constant's value is its own name suffix.
 */
namespace Shared.Util;

/// <summary>
/// Codes stored in the database, such as the production state codes.
/// </summary>
public static class GlobalStatics
{
    public const string ProductionStateCodePLANNED = "PLANNED";
    public const string ProductionStateCodeEGGCOLLECTING = "EGGCOLLECTING";
    public const string ProductionStateCodePAUSED = "PAUSED";
    public const string ProductionStateCodeREFILLED = "REFILLED";
    public const string ProductionStateCodeLAY = "LAY";
    public const string ProductionStateCodeSORTING = "SORTING";
    public const string ProductionStateCodePACKAGING = "PACKAGING";
    public const string ProductionStateCodePREPACKAGING = "PREPACKAGING";
    public const string ProductionStateCodeTRANSITION = "TRANSITION";
    /// <summary>
    /// This has the same value as ProductionStateCodeTRANSITION, so the two constants compare equal
    /// wherever either is used.
    /// </summary>
    public const string ProductionRunProductStateCodeTRANSITION = "TRANSITION";
}
