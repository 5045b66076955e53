namespace Melrefen.CustomForms.Scheduler {
	/// <summary>
	/// Modes the scheduler can show its data in.
	/// </summary>
	public enum SchedulerVisModus { medarbeiderListe, ordreListe, mineAvtaler, bemannOrdre, ordreFremdriftsPlan, tilbudGrovPlan };
	public enum AvtaleJobbType { Ukjent, Annen, Jobb, Tillegg };
}
