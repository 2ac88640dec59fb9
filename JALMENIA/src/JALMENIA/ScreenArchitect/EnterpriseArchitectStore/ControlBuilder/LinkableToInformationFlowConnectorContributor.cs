/*
 * When a control that links to a screen is written to an Enterprise Architect element, adds or
 * renames an InformationFlow connector to the linked screen's element. The settings choose the
 * connector's source: either the control's own element, or the topmost parent of that element. In
 * the second case each connector carries a ControlId tag, so several controls on one screen keep
 * separate flows. Contribute picks the mode and returns silently when generation is off or the
 * linked screen has no element. Both generators save the source element before matching
 * connectors, and Joins ignores direction when deciding whether a connector already links the two
 * elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AlviTec.EnterpriseArchitect.API.Models;
using AlviTec.EnterpriseArchitect.API.Repositories;

using ScreenArchitect.Config;
using ScreenArchitect.Dialogs.Options;

using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder {
    public class LinkableToInformationFlowConnectorContributor : AbstractControlToElementContributor {
        private readonly IConnectorRepository _connectorRepository;
        private readonly IScreenArchitectSettings _screenArchitectSettings;
        private readonly IElementRepository _elementRepository;

        public LinkableToInformationFlowConnectorContributor(IElementRepository elementRepository, IConnectorRepository connectorRepository, IScreenArchitectSettings screenArchitectSettings) {
            if (elementRepository == null) {
                throw new ArgumentNullException("elementRepository");
            }

            if (connectorRepository == null) {
                throw new ArgumentNullException("connectorRepository");
            }

            if (screenArchitectSettings == null) {
                throw new ArgumentNullException("screenArchitectSettings");
            }

            _elementRepository = elementRepository;
            _connectorRepository = connectorRepository;
            _screenArchitectSettings = screenArchitectSettings;
        }

        /// <summary>
        /// Only controls whose link points to a screen are handled; other link types and controls
        /// that are not linkable are skipped.
        /// </summary>
        public override bool CanContribute(Control sourceControl) {
            return sourceControl is ILinkable && ((ILinkable)sourceControl).Link.Type == LinkType.Screen;
        }

        /// <summary>
        /// Follows Parent recursively; an element with no parent is its own top-level parent.
        /// </summary>
        private static Element GetTopLevelParent(Element element) {
            if (element.Parent == null) {
                return element;
            }

            return GetTopLevelParent(element.Parent);
        }

        public override void Contribute(Element destinationElement, Control sourceControl) {
            var linkableControl = sourceControl as ILinkable;
            if (linkableControl == null) {
                return;
            }

            var mode = _screenArchitectSettings.InformationFlowGenerationMode;
            if (mode == InformationFlowGenerationMode.DontGenerate) {
                return;
            }

            var linkedScreenArtifactId = linkableControl.Link.ScreenId;
            var screenElement = _elementRepository.GetElementByArtifactId(linkedScreenArtifactId);

            // the referred screen might not be present
            if (screenElement == null) {
                return;
            }

            // A null element name gives just "click "; an element named OK gives "click OK".
            var connectorName = "click " + (destinationElement.Name ?? "");

            // we already generated connectors for a screen, now this should control the source instead of the screen itself
            if (mode == InformationFlowGenerationMode.GenerateWithFlowFromControl) {
                GenerateConnectorForControl(screenElement, destinationElement, connectorName);
            } else
                if (mode == InformationFlowGenerationMode.GenerateWithFlowFromScreen) {
                    GenerateConnectorForScreen(screenElement, destinationElement, connectorName);
                } else {
                    // Any mode other than the three handled here throws.
                    throw new Exception("Encountered unknown information flow generation mode: " + mode);
                }
        }

        private void GenerateConnectorForScreen(
            Element destinationScreen, Element destinationElement, string connectorName) {

            var start = GetTopLevelParent(destinationElement);

            // An element Id of 0 skips the repository query and counts as having no connectors.
            var connectors = (start.Id == 0) ? Enumerable.Empty<Connector>() : _connectorRepository.GetConnectorsForElement(start);

            // save the changes that are made for the element so far, so that the element revision tag is updated
            _elementRepository.Save(start);

            var matchingConnectors = connectors
                .Where(c => Joins(c, start, destinationScreen))
                .ToArray();

            // Only connectors tagged with this control's guid count as existing. For example,
            // buttons OK and Back on screen A that both link to screen B give two A-to-B flows,
            // "click OK" and "click Back", each tagged with its own button's guid.
            var filteredConnectors = FilterConnectorsForControl(matchingConnectors, destinationElement).ToArray();
            if (filteredConnectors.Length == 0) {
                var connector = new Connector {
                    ConnectorDirection = ConnectorDirection.SourceToDestination,
                    Start = start,
                    End = destinationScreen,
                    Name = connectorName,
                    Type = "InformationFlow"
                };

                connector.AddTag("ControlId", destinationElement.Guid.ToString());
                _connectorRepository.Save(connector);
            }
            else {
                // Existing flows for the control are kept and only renamed, so a renamed control
                // updates its connector instead of adding a new one.
                foreach (var c in filteredConnectors) {
                    c.Name = connectorName;
                    _connectorRepository.SaveOrUpdate(c);
                }
            }
        }

        private void GenerateConnectorForControl(Element destinationScreen, Element destinationElement, string connectorName) {
            var start = destinationElement;

            var connectors = (start.Id == 0) ? Enumerable.Empty<Connector>() : _connectorRepository.GetConnectorsForElement(start);

            // save the changes that are made for the element so far, so that the element revision tag is updated
            _elementRepository.Save(start);

            // Only the first connector joining the control and the screen is used; an existing one
            // is left as it is, name included, and no ControlId tag is added in this mode.
            var connector = connectors.FirstOrDefault(c => Joins(c, start, destinationScreen));

            if (connector == null) {
                connector = new Connector {
                    ConnectorDirection = ConnectorDirection.SourceToDestination,
                    Start = start,
                    End = destinationScreen,
                    Name = connectorName,
                    Type = "InformationFlow"
                };

                _connectorRepository.Save(connector);
            }
        }

        /// <summary>
        /// Yields lazily; connectors with no ControlId tag, or tagged for another control, are
        /// dropped. The tag is compared with the default string form of the guid.
        /// </summary>
        public IEnumerable<Connector> FilterConnectorsForControl(IEnumerable<Connector> connectors, Element control) {
            foreach (var connector in connectors) {
                var tag = connector.TryGetTagByName("ControlId");

                // the caller wants to generate information flows for controls and has annotated this particular connector earlier
                if (tag != null) {
                    if (tag.Value == control.Guid.ToString()) {
                        // this is one of the information flows for that the screen to which the link points to contains
                        // the matching ControlId value 
                        yield return connector;
                    }
                }
            }
        }

        /// <summary>
        /// True when the connector links the two elements in either direction, compared by Id.
        /// </summary>
        private static bool Joins(Connector connector, Element start, Element end) {
            return ((connector.Start.Id == start.Id
                    && connector.End.Id == end.Id)
                    || (connector.Start.Id == end.Id
                        && connector.End.Id == start.Id));
        }
    }
}
