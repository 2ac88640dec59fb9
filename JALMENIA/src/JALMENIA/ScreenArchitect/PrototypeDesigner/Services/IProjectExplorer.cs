/*
 * Explorer over project packages and screens. It exposes the current selection as a plain object,
 * as a package node or as a screen node, and signals when the selection changes and when
 * population finishes. It can reload everything or a single package by Guid, and IsLoaded reports
 * whether loading has happened.
 */
using System;
using System.Collections.Generic;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Services
{
	public interface IProjectExplorer
	{
		object Selection { get; }

		bool HasSelection { get; }

		PackageNode SelectedPackage { get; }

		ScreenNode SelectedScreen { get; }

		bool IsLoaded {get;}

		event EventHandler SelectionChanged;

		event EventHandler PopulateComplete;

		IList<ScreenNode> GetScreensInSelection();

		void Reload();

		void SelectScreen(Screen screen);

		void ReloadPackageById(Guid guid);
	}
}
