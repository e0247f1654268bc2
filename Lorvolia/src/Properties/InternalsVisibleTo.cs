using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Lorvolia.Tests")]
