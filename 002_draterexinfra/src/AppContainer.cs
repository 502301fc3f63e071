/*
 * Holds one process-wide MEF CompositionContainer in a static field and uses it to compose and
 * resolve parts. Bind (which also composes a root object) or CreateCompositionContainer must run
 * first. Each of these replaces the field, and every other member reads it. Get, GetAll,
 * SatisfyImports<T> and ComposeExportedValue use it without a null check. HasContainer and the
 * ContainerControl overload of SatisfyImports let WinForms controls fill their imports only once a
 * container exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using draterex.utils.text;

namespace draterex.infra
{
    public static class AppContainer
    {
        private static CompositionContainer _container;

        public static void Bind<T>(T root, AggregateCatalog catalog)
        {
            string errorMessage = null;

            try
            {
                // DisableSilentRejection makes a part whose import cannot be satisfied fail
                // composition with an error, rather than being quietly dropped from the catalog.
                _container = new CompositionContainer(catalog, CompositionOptions.DisableSilentRejection);
                AttributedModelServices.ComposeParts(_container, root);
            }
            catch (CompositionException cex)
            {
                errorMessage = cex.ToString();
            }
            catch (ReflectionTypeLoadException rkex)
            {
                // A type-load failure carries one inner exception per type that failed to load;
                // only their messages are kept, one per line.
                Exception[] loaderExceptions = rkex.LoaderExceptions;
                errorMessage = String.Join("\r\n", loaderExceptions.Select(x => x.Message));
            }
            catch (Exception ex)
            {
                if (ex is ReflectionTypeLoadException)
                {
                    ReflectionTypeLoadException rkex = (ex as ReflectionTypeLoadException);

                    Exception[] loaderExceptions = rkex.LoaderExceptions;
                    errorMessage = String.Join("\r\n", loaderExceptions.Select(x => x.Message));
                }
                else
                    throw;
            }
            // A captured error is rethrown as a plain Exception that holds the full text, so
            // callers see one exception type for composition and loader failures; other exception
            // types were already rethrown unchanged.
            if (errorMessage.HasValue()) throw new Exception(errorMessage);
        }

        /// <summary>
        /// Builds the container from the catalog without composing a root; parts are then taken
        /// with Get and SatisfyImports.
        /// </summary>
        public static void CreateCompositionContainer(ComposablePartCatalog catalog)
        {
            _container = new CompositionContainer(catalog, CompositionOptions.DisableSilentRejection);
        }

                public static void SatisfyImports<T>(T obj)
        {
            AttributedModelServices.SatisfyImportsOnce(_container, obj);
        }

        public static bool HasContainer(this ContainerControl control)
        {
            return _container != null;
        }
        public static void SatisfyImports(this ContainerControl control)
        {
            // Without a container the control is left unfilled instead of throwing.
            if (_container == null) return;
            AttributedModelServices.SatisfyImportsOnce(_container, control);
        }



        public static T Get<T>()
        {
            // GetExportedValue throws unless exactly one export of T exists.
            return _container.GetExportedValue<T>();
        }
        public static T Get<T>(string contractName)
        {
            return _container.GetExportedValue<T>(contractName);
        }
        public static List<T> GetAll<T>()
        {
            // Gives an empty list when nothing exports T.
            return _container.GetExportedValues<T>().ToList();
        }
        public static void ComposeExportedValue<T>(T value)
        {
            AttributedModelServices.ComposeExportedValue<T>(_container, value);
        }

        public static void Dispose()
        {
            if (_container != null)
                _container.Dispose();
        }
    }
}
