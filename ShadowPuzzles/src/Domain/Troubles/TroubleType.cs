namespace ShadowPuzzles.Domain.Troubles
{
	/// <summary>
	/// The shadow's hazards; the names are shown with '_' replaced by spaces.
	/// </summary>
	public enum TroubleType
	{
		Freeze_Elements,
		Move_Element_Outside_Field,
		Swap_Elements,
		Blow_Shadow,
		Change_Crouser_Rotate_Power_To_180,
		Change_Crouser_Rotate_Side,
		Change_Crouser_Type,
		Change_Position_Of_Pipe_End,
		Change_Empty_Element
	}
}
