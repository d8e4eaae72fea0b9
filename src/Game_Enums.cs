/// <summary>
/// Game setting choices; Tile_Instantiator turns their ordinal positions into speed inputs.
/// </summary>
public enum Difficulty { easy, medium, hard }

public enum Grid_size { _4x3, _5x4, _6x5, _7x6, _8x7 }

public enum Mode { _2048, endurance }
