/*
 * Shows signatures as named items in a list and keeps a dictionary from each signature to its list
 * item, so the dictionary and the list always change together. Add and Remove update both and
 * raise OnSignatureAdded or OnSignatureRemoved. The remove menu and item clicks only raise
 * OnRemovalRequested or OnSignatureClicked and leave any removal to the listener, which is
 * expected to call Remove.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Bririrex.Helpers;
using Bririrex.KeFirma.Core;

namespace Bririrex.KeFirma.WPFComponents
{
	/// <summary>
	/// Interaction logic for ContextualSignaturesListView.xaml
	/// </summary>
	public partial class ContextualSignaturesListView : UserControl
	{
		/// <summary>
		/// Holds the same entries as the list items; Remove and RemoveAllDrafts find a signature's
		/// item here rather than searching the list.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<Signature, SignatureDisplayInfo> _displayedSignaturesDictionary = new System.Collections.Generic.Dictionary<Signature, SignatureDisplayInfo>();
		public ContextualSignaturesListView()
		{
			this.InitializeComponent();
		}
		public event Action<Signature> OnSignatureAdded;
		public event Action<Signature> OnSignatureRemoved;
		public event Action<Signature> OnRemovalRequested;
		public event Action<Signature> OnSignatureClicked;

		public void Add(Signature signature)
		{
			// Adding the same signature twice throws, so each signature has at most one list item.
			if (_displayedSignaturesDictionary.ContainsKey(signature))
			{
				throw new InvalidOperationException("Signature is already in the list.");
			}

			// The label falls back in order: the name, then the description passed through LimitTo
			// with 40, then "signature-" plus the creation time in round-trip ("o") format.
			string displayName = signature.Name.HasNonWhiteData()
				? signature.Name
				: (signature.Description.HasNonWhiteData() ? signature.Description.LimitTo(40, true)
					: $"signature-{signature.CreatedAtUtc.ToString("o")}");

			ListViewItem lvi = new ListViewItem
			{
				Content = displayName,
				Tag = signature
			};

			this.SignaturesListView.Items.Add(lvi);
			this._displayedSignaturesDictionary[signature] = new SignatureDisplayInfo
			{
				Signature = signature,
				ListViewItem = lvi
			};

			OnSignatureAdded?.Invoke(signature);
		}

		public void Remove(Signature signature)
		{
			if (!_displayedSignaturesDictionary.TryGetValue(signature, out SignatureDisplayInfo sdi))
			{
				throw new InvalidOperationException("Signature is not in the list.");
			}

			// A signature that is not displayed throws here, before any of the protected
			// overload's checks run.
			Remove(sdi);
		}
		protected void Remove(SignatureDisplayInfo sdi)
		{
			if (sdi == null)
			{
				throw new ArgumentNullException(nameof(sdi));
			}
			if (sdi.Signature == null)
			{
				throw new ArgumentNullException(nameof(sdi.Signature));
			}
			if (sdi.ListViewItem == null)
			{
				throw new ArgumentNullException(nameof(sdi.ListViewItem));
			}

			// OnSignatureRemoved is raised only when the dictionary actually held the signature.
			if (this._displayedSignaturesDictionary.Remove(sdi.Signature) && sdi.ListViewItem != null)
			{
				this.SignaturesListView.Items.Remove(sdi.ListViewItem);
				OnSignatureRemoved?.Invoke(sdi.Signature);
			}
		}

		public void RemoveAllDrafts()
		{
			// ToList copies the matches first, because Remove changes the dictionary while it is
			// being enumerated. Required drafts stay in the list.
			this._displayedSignaturesDictionary.Values?.Where(x => x.Signature.IsDraft && !x.Signature.IsRequired)?.ToList()?.ForEach(sdi => Remove(sdi));
		}

		/// <summary>
		/// Clears both collections without raising OnSignatureRemoved for any signature.
		/// </summary>
		public void RemoveAll()
		{
			this._displayedSignaturesDictionary.Clear();
			this.SignaturesListView.Items.Clear();
		}

		private void RemoveMenu_Click(object sender, RoutedEventArgs e)
		{
			// Reads the selection, which ListViewItem_MouseLeftButtonDown sets when an item is
			// clicked.
			Signature s = (this.SignaturesListView.SelectedItem as ListViewItem)?.Tag as Signature;
			if (s != null)
			{
				OnRemovalRequested?.Invoke(s);
			}
		}


		private void ListViewItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			var listViewItem = sender as ListViewItem;
			if (listViewItem != null)
			{
				var signature = listViewItem.Tag as Signature;
				if (signature != null)
				{
					// Selects the item before raising the event, so a later remove menu click acts
					// on this signature.
					listViewItem.IsSelected = true;
					OnSignatureClicked?.Invoke(signature);
				}
			}
		}

		protected class SignatureDisplayInfo
		{
			public Signature Signature { get; set; }

			public ListViewItem ListViewItem { get; set; }
		}
	}
}
