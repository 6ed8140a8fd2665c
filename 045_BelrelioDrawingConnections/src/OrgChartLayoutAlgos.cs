/*
 * Lays out an org-chart node's children as repeated columns of four, two on each side of the main
 * axis, and defines a request object that tracks the start and end ports and parameters of a
 * connection. The layout walks the children once, takes from GetColumnOrder which child fills each
 * of the four slots, and moves a running base position on after every fourth slot. The request
 * keeps the ports it was created with so its IsUpdated methods can tell whether a port was
 * replaced or a parameter was set.
 */
using System;
using Belrelio;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    internal class SideBySide4ColumnOrgChartLayoutAlgo : OrgChartLayoutAlgo
    {
        public override void Layout()
        {
            // Children on one side of the axis face the rotated layout direction and those on the
            // other side face its inverse.
            OrgChartLayoutDirection startDir = OrgChartDirectionHelper.GetRotateDirection(LayoutDirection);
            OrgChartLayoutDirection lastDir = OrgChartDirectionHelper.GetInvertDirection(startDir);
            Vector2D basePosition = Anchor;
            double columnWidth = 0;

            var columnOrder = GetColumnOrder(N);

            for (int i = 0; i < N; i++)
            {
                switch (i % 4)
                {
                    case 0:
                        // Column width is the largest main-direction size among this group's four
                        // children; the Math.Min clamps repeat the last child when the final group
                        // is short, e.g. with N = 6 the group at i = 4 compares Data[4], Data[5],
                        // Data[5], Data[5].
                        columnWidth = MathUtilities.Max(Data[i].Size[PrimeDirection], Data[Math.Min(N - 1, i + 1)].Size[PrimeDirection],
                                                        Data[Math.Min(N - 1, i + 2)].Size[PrimeDirection], Data[Math.Min(N - 1, i + 3)].Size[PrimeDirection]);
                        // Slot 0 sits half a column width along the main direction and one spacing
                        // off the axis on the start side; slot 1 mirrors it on the other side.
                        var srt = basePosition + new Vector2D(PrimeDirection, PrimeSign * columnWidth / 2, -SecondSign * this.Spacing[SecondDirection]);
                        SetLayoutPosition(Data[columnOrder[i]], srt, startDir);
                        break;
                    case 1:
                        var fst = basePosition + new Vector2D(PrimeDirection, PrimeSign * columnWidth / 2, SecondSign * this.Spacing[SecondDirection]);
                        SetLayoutPosition(Data[columnOrder[i]], fst, lastDir);
                        break;
                    case 2:
                        // Outer slots lie beyond the inner slot on the same side: two spacings
                        // plus the secondary size of the child placed two slots earlier.
                        var srt1 = basePosition + new Vector2D(PrimeDirection, PrimeSign * columnWidth / 2, -SecondSign * (this.Spacing[SecondDirection] * 2 +
                            Data[columnOrder[i - 2]].Size[SecondDirection]));
                        SetLayoutPosition(Data[columnOrder[i]], srt1, startDir);
                        break;
                    case 3:
                        var fst1 = basePosition + new Vector2D(PrimeDirection, PrimeSign * columnWidth / 2, SecondSign * (this.Spacing[SecondDirection] * 2 +
                            Data[columnOrder[i - 2]].Size[SecondDirection]));
                        SetLayoutPosition(Data[columnOrder[i]], fst1, lastDir);

                        // The base moves only after the fourth slot, by the column width plus one
                        // main-direction spacing, so a short final group never advances it.
                        basePosition = basePosition + new Vector2D(PrimeDirection, PrimeSign * (columnWidth + Spacing[PrimeDirection]), 0);
                        break;
                }
            }
        }

        /// <summary>
        /// Orders each group of four as i+1, i+2, i, i+3, skipping indices at or past n; e.g. n = 6
        /// gives [1, 2, 0, 3, 5, 4], so Data[1] and Data[2] take the inner slots and Data[0] and
        /// Data[3] the outer ones.
        /// </summary>
        private static int[] GetColumnOrder(int n)
        {
            int[] columnOrder = new int[n];
            int j = 0;
            for (int i = 0; i < n; i += 4)
            {
                if (i + 1 < n)
                    columnOrder[j++] = i + 1;
                if (i + 2 < n)
                    columnOrder[j++] = i + 2;
                if (i < n)
                    columnOrder[j++] = i;
                if (i + 3 < n)
                    columnOrder[j++] = i + 3;
            }
            return columnOrder;
        }

        public override void Sort(List<INode> children)
        {
            this.LayoutSortMainDirection(children);
        }
    }

    public class PortConnectionStrategyRequest
    {
        /// <summary>
        /// Private, and set only in the constructor.
        /// </summary>
        ConnectionPort OriginalStartPort { get; set; }
        ConnectionPort OriginalEndPort { get; set; }
        public ConnectionPort StartPort { get; set; }
        public ConnectionPort EndPort { get; set; }
        public ConnectionParameter StartParameter { get; set; }
        public ConnectionParameter EndParameter { get; set; }

        /// <summary>
        /// Each read builds a new ConnectionPoint from the current port and parameter, so later
        /// changes to either show up on the next read.
        /// </summary>
        public ConnectionPoint StartPoint
        {
            get
            {
                return new ConnectionPoint(StartPort, StartParameter);
            }
        }

        public ConnectionPoint EndPoint
        {
            get
            {
                return new ConnectionPoint(EndPort, EndParameter);
            }
        }

        /// <summary>
        /// True when the start port was swapped for another instance or a start parameter was set,
        /// and only if the port given to the constructor passes IsFigurePort.
        /// </summary>
        public bool IsUpdatedStart()
        {
            return (!ReferenceEquals(this.OriginalStartPort, this.StartPort) || this.StartParameter != null) &&
                PortConnectionStrategyUtils.IsFigurePort(this.OriginalStartPort);
        }

        public bool IsUpdatedEnd()
        {
            return (!ReferenceEquals(this.OriginalEndPort, this.EndPort) || this.EndParameter != null) &&
                PortConnectionStrategyUtils.IsFigurePort(this.OriginalEndPort);
        }

        /// <summary>
        /// Original and current ports start as the same references; later assignments to StartPort
        /// and EndPort leave the originals untouched for the IsUpdated checks.
        /// </summary>
        public PortConnectionStrategyRequest(ConnectionPort startPort, ConnectionPort endPort)
        {
            this.OriginalStartPort = this.StartPort = startPort;
            this.OriginalEndPort = this.EndPort = endPort;
        }
    }
}
