/*
 * Formats a Version as major.minor or major.minor.build, and parses text into a Version. Every
 * Version.Parse exception is reported to the console and replaced by version 0.0.
 */
using System;

namespace draterex.utils.data
{
    public static class VersionExtensions
    {
        /// <summary>
        /// A null version formats as "0.0" through null-conditional access.
        /// </summary>
        public static string HostVersionAndRevision(this Version version) => $"{version?.Major ?? 0}.{version?.Minor ?? 0}";

        /// <summary>
        /// ArgumentNullException and ArgumentOutOfRangeException derive from ArgumentException, so
        /// they must be caught before it or the general handler would take them.
        /// </summary>
        public static Version ParseVersion(this string input)
        {
            try
            {
                return Version.Parse(input);
            }
            catch (ArgumentNullException)
            {
                Console.WriteLine("Error: String to be parsed is null.");
            }
            catch (ArgumentOutOfRangeException)
            {
                Console.WriteLine("Error: Negative value in '{0}'.", input);
            }
            catch (ArgumentException)
            {
                Console.WriteLine("Error: Bad number of components in '{0}'.", input);
            }
            catch (FormatException)
            {
                Console.WriteLine("Error: Non-integer value in '{0}'.", input);
            }
            catch (OverflowException)
            {
                Console.WriteLine("Error: Number out of range in '{0}'.", input);
            }
            return new Version(0, 0);
        }

        /// <summary>
        /// Build is -1 for versions parsed from two components, so "1.2" formats as "1.2.-1". A
        /// null ver is dereferenced directly here, unlike HostVersionAndRevision.
        /// </summary>
        public static string ToShortVersion(this Version ver)
        {
            return $"{ver.Major}.{ver.Minor}.{ver.Build}";
        }
    }
}
