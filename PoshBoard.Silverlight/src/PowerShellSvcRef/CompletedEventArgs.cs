using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml.Serialization;

namespace PoshBoard.Silverlight.PowerShellSvcRef
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	public class GeneratePBElementCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		
		private object[] results;

		public GeneratePBElementCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public PoshBoard.UIClasses.PBElement Result
		{
			get
			{
				base.RaiseExceptionIfNecessary();
				return ((PoshBoard.UIClasses.PBElement)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	public class UpdatePBElementCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		
		private object[] results;

		public UpdatePBElementCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public PoshBoard.UIClasses.PBElement Result
		{
			get
			{
				base.RaiseExceptionIfNecessary();
				return ((PoshBoard.UIClasses.PBElement)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	public class LoadConfigCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		
		private object[] results;

		public LoadConfigCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public PoshBoard.UIClasses.PBConfiguration Result
		{
			get
			{
				base.RaiseExceptionIfNecessary();
				return ((PoshBoard.UIClasses.PBConfiguration)(this.results[0]));
			}
		}
	}
}
