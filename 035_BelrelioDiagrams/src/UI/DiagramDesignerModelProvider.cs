/*
 * A designer sub-model with an OpenLocal command, plus an empty model source for it. The
 * serialization service is resolved once in the constructor. OpenLocal reads the chosen file as a
 * package and navigates to a link that holds the loaded document, with the file name as its title.
 */
using Belrelio.Drawing;
using System.IO;
using System.Windows.Controls;

namespace Belrelio.Diagrams.UI
	{
	public class DiagramDesignerModel : SubModel<DesignerModel>
		{
		public DiagramDesignerModel ( IContainer container, DesignerModel parentModel, string name ) : base ( container, parentModel, name )
			{
			SerializationService = this.Container.Resolve<SerializationService> ();
			}

		public SerializationService SerializationService { get; private set; }

		[Command ( "OpenLocal" )]
		public void OpenDocumentLocal ()
			{
			OpenFileDialog openFileDialog = new OpenFileDialog ();
			openFileDialog.Filter = "Grapholite files|*.grl";
			if ( openFileDialog.ShowDialog ().Value )
				{
				try
					{
					using ( Stream file = openFileDialog.File.OpenRead () )
						{
						string name = openFileDialog.File.Name;
						Document loadDocument = (Document) SerializationService.ReadFromPackage ( file ); ;
						UI.Navigate ( new DocumentModel.Link { Document = loadDocument, Title = name } );
						}
					}
				catch
					{
					UI.ShowMessage ( "Can't open document" );
					}
				}
			}
		}


	public class DiagramDesignerModelSource:SubModelSource<DiagramDesignerModel>
		{
		}
	}
