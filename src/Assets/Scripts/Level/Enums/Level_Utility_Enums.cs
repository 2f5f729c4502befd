/*
 * Enumerations for a ship's side, crew experience, hull class and armor material.
 */
namespace Assets.Scripts.Level.Enums
{
    public enum SideEnum
    {
        Player,
        Enemy,
        Neutral
    }

    public enum ExperienceEnum
    {
        Recruit,
        Regular,
        Veteran,
        Elite,
        UltraElite
    }

    public enum ShipClassEnum
    {
        Fighter,
        Corvette,
        Frigate,
        Destroyer,
        Cruiser,
        Battleship,
        Titan,
        Doomstar
    }

	public enum ArmorClassEnum
	{
		/// <summary>
		/// Numbering starts at 1, so Duranium is 2 through Organic at 6, and no member has the
		/// value 0.
		/// </summary>
		Titanium = 1,
		Duranium,
		Zentronium,
		Adamantium,
		Neutronium,
		Organic
	}
}
