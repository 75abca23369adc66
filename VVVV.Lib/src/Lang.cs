/*
 * Exposes the open solution's project model as chainable nodes: solution to projects, to
 * documents, to type definitions, to each type's patch, to its node applications and finally to
 * pin names. Each step accepts null and returns an empty sequence, empty string or zero vector
 * instead. The exception is the type-to-patch step, which passes null on to the next step.
 */
using System.Collections.Generic;
using System.Linq;
using VVVV.Core;
using VVVV.Core.Model;
using VVVV.Lang.Model;

namespace VVVV.Lib
{
    public static class Lang
    {
        [Node]
        public static Solution CurrentSolution()
        {
            return Shell.Instance.Solution;
        }

        [Node]
        public static IEnumerable<VLProject> GetProjects(this Solution solution)
        {
            // OfType keeps only VL projects and is deferred, so the result reflects the solution's
            // projects at the time it is enumerated.
            return solution?.Projects.OfType<VLProject>() ?? Enumerable.Empty<VLProject>();
        }

        [Node]
        public static IEnumerable<VLDocument> GetDocuments(this VLProject project)
        {
            return project?.Documents.OfType<VLDocument>() ?? Enumerable.Empty<VLDocument>();
        }

        [Node]
        public static IEnumerable<VLType> GetTypeDefinitions(this VLDocument document)
        {
            // Flattens the types of all namespaces into one sequence; a null document gives an
            // empty one.
            return document?.Namespaces.SelectMany(ns => ns.Types)
                ?? Enumerable.Empty<VLType>();
        }

        [Node]
        public static void Split(this VLType type, out VLPatch patch)
        {
            // A null type yields a null patch, which the patch Split below turns into an empty
            // list of node applications.
            patch = type?.Patch;
        }

        [Node]
        public static void Split(this VLPatch patch, out IEnumerable<VLNodeApplication> nodeApplications)
        {
            if (patch != null)
            {
                nodeApplications = patch.NodeApplications;
            }
            else
            {
                nodeApplications = Enumerable.Empty<VLNodeApplication>();
            }
        }

        [Node]
        public static void Split(this VLNodeApplication nodeApp, out string name, out IEnumerable<VLPin> inputs, out IEnumerable<VLPin> outputs, out OpenTK.Vector2 position)
        {
            if (nodeApp != null)
            {
                name = nodeApp.Name;
                inputs = nodeApp.Inputs;
                outputs = nodeApp.Outputs;
                // The model position is copied into an OpenTK vector one component at a time.
                position = new OpenTK.Vector2(nodeApp.Position.Value.X, nodeApp.Position.Value.Y);
            }
            else
            {
                name = string.Empty;
                inputs = Enumerable.Empty<VLPin>();
                outputs = Enumerable.Empty<VLPin>();
                position = OpenTK.Vector2.Zero;
            }
        }

        [Node]
        public static void Split(this VLPin pin, out string name)
        {
            if (pin != null)
            {
                name = pin.Name;
            }
            else
            {
                name = string.Empty;
            }
        }
    }
}
