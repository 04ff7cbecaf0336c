/*
 * Declares option sets as plain enumerations, all serializable except BloomScreenBlendMode34 and
 * DofBlurriness34. Members without explicit values, as in ArrayType, HDRBloomMode and
 * CharacterState, number from 0 upward in declaration order.
 */
using UnityEngine;

[System.Serializable]
public enum ArrayType {
    Float,
    Int32,
    Bool,
    String,
    Vector2,
    Vector3,
    Quaternion,
    Color
}

[System.Serializable]
public enum BloomScreenBlendMode {
    Screen = 0,
    Add = 1,
}

[System.Serializable]
public enum HDRBloomMode {
    Auto,
    On,
    Off,
}

public enum BloomScreenBlendMode34 {
    Screen = 0,
    Add = 1,
}

[System.Serializable]
public enum Dof34QualitySetting {
    /// <summary>
    /// Numbering starts at 1, so a field left at its default of 0 matches no named member.
    /// </summary>
    OnlyBackground = 1,
    BackgroundAndForeground = 2,
}

[System.Serializable]
public enum BokehDestination {
    /// <summary>
    /// BackgroundAndForeground is 3, the sum of Background 1 and Foreground 2.
    /// </summary>
    Background = 1,
    Foreground = 2,
    BackgroundAndForeground = 3,
}

[System.Serializable]
public enum DofResolution {
    /// <summary>
    /// Values start at 2, not 0; an int cast to this type names a member only for 2, 3 or 4.
    /// </summary>
    High = 2,
    Medium = 3,
    Low = 4,
}

[System.Serializable]
public enum DofBlurriness {
    /// <summary>
    /// Values double from 1 to 2 to 4, skipping 3.
    /// </summary>
    Low = 1,
    High = 2,
    VeryHigh = 4,
}

public enum DofBlurriness34 {
    Low = 1,
    High = 2,
    VeryHigh = 4,
}

[System.Serializable]
public enum LensflareStyle34 {
    Ghosting = 0,
    Anamorphic = 1,
    Combined = 2,
}

[System.Serializable]
public enum AAMode {
    FXAA2 = 0,
    FXAA3Console = 1,
    FXAA1PresetA = 2,
    FXAA1PresetB = 3,
    NFAA = 4,
    SSAA = 5,
    DLAA = 6,
}

[System.Serializable]
public enum EdgeDetectMode {
    Thin = 0,
    Thick = 1,
}

[System.Serializable]
public enum ColorCorrectionMode {
    Simple = 0,
    Advanced = 1,
}

[System.Serializable]
public enum SunShaftsResolution {
    Low = 0,
    Normal = 1,
    High = 2,
}

[System.Serializable]
public enum ShaftsScreenBlendMode {
    Screen = 0,
    Add = 1,
}

[System.Serializable]
public enum TweakMode34
{
	Basic = 0,
	Complex = 1,
}

[System.Serializable]
public enum MovementTransferOnJump
{
	None = 0,
	InitTransfer = 1,
	PermaTransfer = 2,
	PermaLocked = 3,
}

[System.Serializable]
public enum CharacterState {
	Idle = 0,
	Walking = 1,
	Trotting = 2,
	Running = 3,
	Jumping = 4,
}

[System.Serializable]
public enum Fade {
	In = 0,
	Out = 1,
}
