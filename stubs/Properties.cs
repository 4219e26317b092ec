// Lets the tests read what the stand-ins recorded (clips played, labels drawn); not part of any library.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
