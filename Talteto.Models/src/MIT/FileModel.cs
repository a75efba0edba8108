/*
 * Describes a file's name, paths and progress flags, exposed through IFilePathProvider.
 */
namespace Talteto.Models.MIT
{
    public class FileModel : IFilePathProvider
	{
		public string Name { get; set; }
		public string Path { get; set; }
		public string OriginPath { get; set; }
		public bool InProgress { get; set; }
		public bool IsCompleted { get; set; }
	}
}
