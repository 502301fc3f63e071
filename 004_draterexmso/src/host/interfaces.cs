namespace draterex.mso.host
{
	
	/// <summary>
	/// Plain command with no arguments.
	/// </summary>
	public interface ICommand
	{
		void Run();
	}

	/// <summary>
	/// InheritedExport lets MEF export every class implementing this interface, so no attribute is
	/// needed on the class itself.
	/// </summary>
	[System.ComponentModel.Composition.InheritedExport]
	public interface IRunOnStarted
	{
		void RunOnStarted();
	}
	/// <summary>
	/// Without InheritedExport, implementers are not exported to MEF unless they add their own
	/// Export.
	/// </summary>
	public interface IRunOnShutdown
	{
		void RunOnShutdown();
	}

	// интерфейсы для плагинов, привязанных к конкретному приложению:

	/// <summary>
	/// Интерфейс для плагинов, которые загружаются вместе с приложением
	/// </summary>
	[System.ComponentModel.Composition.InheritedExport]
	public interface IRunOnStartedXl
	{
		/// <summary>
		/// Receives the host application object so a plugin can attach to it at load time.
		/// </summary>
		void RunOnStartedXl( Microsoft.Office.Interop.Excel.Application app );
	}

	/// <summary>
	/// Интерфейс для плагинов, которые загружаются вместе с приложением
	/// </summary>
	[System.ComponentModel.Composition.InheritedExport]
	public interface IRunOnStartedWd
	{
		void RunOnStartedWd( Microsoft.Office.Interop.Word.Application app );
	}

	/// <summary>
	/// Интерфейс для плагинов, которые загружаются вместе с приложением
	/// </summary>
	[System.ComponentModel.Composition.InheritedExport]
	public interface IRunOnStartedPp
	{
		void RunOnStartedPp( Microsoft.Office.Interop.PowerPoint.Application app );
	}
}

namespace draterex.mso.host.extensions
{
	/// <summary>
	/// Kind of COM object a wrapper refers to; UNKNOWN is 0, so a default value reads as unknown.
	/// </summary>
	public enum ComTypeEnum
	{
		UNKNOWN = 0,
		SLIDE = 1,
		SHAPE = 2
	}
}
