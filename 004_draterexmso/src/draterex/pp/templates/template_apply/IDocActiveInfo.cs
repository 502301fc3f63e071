namespace draterex.pp.templates.template_apply
{
	/// <summary>
	/// Reports the active document; read HasActiveDoc before the other members.
	/// </summary>
	public interface IDocActiveInfo
	{
		bool HasActiveDoc { get; }

		string ActiveDocTemplateName { get; }

		/// <summary>
		/// PID is the value stored under the Landera.PID custom property.
		/// </summary>
		string ActiveDocPID { get; }
	}
}
