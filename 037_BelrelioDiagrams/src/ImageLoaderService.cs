/*
 * Loads a PNG by name from a base address without blocking and reports either its bytes or the
 * error through the returned result object.
 */
using System;
using System.Linq;
using System.Net;
using System.IO;

using Belrelio.Drawing;
using System.Windows;
using Belrelio;

namespace Belrelio.Diagrams
{
	public class ImageLoaderService : IImageLoaderService
		{
		string BasePath;

		public ImageLoaderService( string basePath )
			{
			BasePath = basePath;
			}

		public IOperationResult<byte[]> LoadImage( string imageName )
			{
			var result = new AsyncOperationResult<byte[]>();
	
			try
				{
				// This is plain concatenation, so the base must end with a separator. For example,
				// "images/" plus "arrow" gives "images/arrow.png".
				var path = BasePath + imageName + ".png";

				var stream = new WebClient();
				stream.OpenReadCompleted += ( s, e ) =>
				{
					if( e.Error == null )
						{
						var img = e.Result;

						// The whole response is copied into memory and handed over as one byte
						// array.
						var memoryStream = new MemoryStream();
						img.CopyTo( memoryStream );
						var bytes = memoryStream.ToArray();
						result.OnReturn( bytes );
						}
					else
						result.OnException( e.Error );
				};

				stream.OpenReadAsync( new Uri( path ), UriKind.Absolute );
				}
			catch( Exception e )
				{
				// Failures before the download starts, such as an invalid URI, are reported here.
				// The result object is returned in every case.
				result.OnException( e );
				}

			return result;
			}
		}
}
