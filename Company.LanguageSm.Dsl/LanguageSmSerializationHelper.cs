/*
 * Exposes one shared LanguageSmSerializationHelper, built lazily the first time Instance is read.
 * The private constructor stops other code from creating more. StateMachine's save-time ambiguity
 * check gets its moniker resolvers through this instance.
 */
using System;
using System.Diagnostics;
using EventHandler = System.EventHandler;
using Convert = System.Convert;
using Guid = System.Guid;
using Int16 = System.Int16;
using Int32 = System.Int32;
using Int64 = System.Int64;
using Single = System.Single;
using String = System.String;
using TimeSpan = System.TimeSpan;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.LanguageSm
{
	#region LanguageSmSerializationHelper class

	/// <summary>
	/// Provides helper methods to load a LanguageSmModel from storage
	/// </summary>
	public sealed class LanguageSmSerializationHelper : LanguageSmSerializationHelperBase
	{
		#region Singleton pattern
		/// <summary>
		/// Stays null until Instance is first read.
		/// </summary>
		private static LanguageSmSerializationHelper instance;
		private LanguageSmSerializationHelper()
		{
		}
	
		/// <summary>
		/// Accessor for the singleton LanguageSmSerializationHelper
		/// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public static LanguageSmSerializationHelper Instance
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Created only on the first read. Every later read returns the same object, so all
				// callers share one helper.
				if (instance == null)
					instance = new LanguageSmSerializationHelper();

				return instance;
			}
		}
		#endregion
	}
	#endregion
}
