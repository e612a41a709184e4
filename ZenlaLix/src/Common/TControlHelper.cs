using System;
using System.Collections.Generic;

namespace ZenlaLix.Common
{
    using System.Diagnostics;
    using System.Windows.Forms;

    /// <summary>
    /// <para>Klasse, die Methoden für das .NET-<see cref="System.Windows.Forms.Control"/> unterstützt.
    /// Die Methoden werden statisch aufgerufen.</para>
    /// </summary>
    public class TControlHelper
    {
        /// <summary>
        /// <para>Löscht sämtlich Kindansichten eines <see cref="Control"/>.</para>
        /// </summary>
        /// <param name="control">Die zu bearbeitende Ansicht.</param>
        /// <remarks>Betrifft: Ansichten, Registervormerkungen, Registerkarten, Registerkartenseiten usw.</remarks>
        /// <seealso cref="ControlBase.RemoveAll"/>
        [DebuggerStepThrough]
        public static void RemoveAll(Control control)
        {
            // Parameterpr?fung
            // Wenn die Zielansicht gueltig, 
            // und der Zielansicht mindestens eine Kindansicht untergeordnet ist, dann...
            if ((control != null) && (control.Controls != null) &&
                (control.Controls.Count > 0))
            {
                // Erzeugen einer leeren Ansicht.
                // Hier wird die Schaltflaeche genutzt.
                Button buttonTemporary = null;

                // Wenn die besitzende Ansicht vorhanden ist, dann...
                Form form = control.FindForm();

                if(form != null)
                {
                    // Die Speicherstelle bereitstellen.
                    buttonTemporary = new Button();
                    buttonTemporary.Visible = false;

                    // Die Speicherstelle in die besitzende Ansicht 
                    // als Kindansicht einfuegen.
                    form.Controls.Add(buttonTemporary);

                    // Die Speicherstelle als Steuerelement zum Empfang der Tastatureingaben
                    // bereitmachen.
                    form.ActiveControl = buttonTemporary;
                }
                
                // Die Kindansichten leeren.
                control.Controls.Clear();

                // Wenn die besitzende Ansicht vorhanden ist, dann...
                if(form != null)
                {
                    // Die Speicherstelle entsorgen.
                    buttonTemporary.Dispose();

                    // Die Speicherstelle entfernen.
                    form.Controls.Remove(buttonTemporary);
                }
            }
        }

        /// <summary>
        /// <para>Entfernt dem in der Ansichtenmenge vorhandenen Gegenstand eines <see cref="Control"/>.</para>
        /// </summary>
        /// <param name="coll">Die zu bearbeitenden Ansichtenmenge.</param>
        /// <param name="item">Die zu entfernende Gegenstand.</param>
        /// <seealso cref="ControlBase.Remove"/>
        [DebuggerStepThrough]
        public static void Remove(Control.ControlCollection coll, Control item)
        {
            // Parameterpr?fung
            // Wenn die Ansichtsmenge und der Gegenstand gueltig sind, dann...
            if ((coll != null) && (item != null))
            {
                // Erzeugen einer leeren Ansicht.
                // Hier wird die Schaltflaeche genutzt.
                Button buttonTemporary = null;

                // Die besitzende Ansicht bereitstellen.
                var form = item.FindForm();

                // Wenn die besitzende Ansicht vorhanden ist, dann...
                if(form != null)
                {
                    // Die Speicherstelle nutzbar machen.
                    buttonTemporary = new Button();
                    buttonTemporary.Visible = false;

                    // Die Speicherstelle in die besitzende Ansicht 
                    // als Kindansicht einfuegen.
                    form.Controls.Add(buttonTemporary);

                    // Die Speicherstelle als Steuerelement zum Empfang der Tastatureingaben
                    // bereitmachen.
                    form.ActiveControl = buttonTemporary;
                }
                
                // Den Gegenstand aus der Ansichtenmenge entfernen.
                coll.Remove(item);
                
                // Wenn die besitzende Ansicht vorhanden ist, dann...
                if(form != null)
                {
                    // Die Speicherstelle entsorgen.
                    buttonTemporary.Dispose();

                    // Die Speicherstelle entfernen.
                    form.Controls.Remove(buttonTemporary);
                }
            }
        }

        /// <summary>
        /// <para>Entfernt dem in der Ansichtenmenge mit dem in der Position vorhandenen 
        /// Gegenstand eines <see cref="Control"/>.</para>
        /// </summary>
        /// <param name="coll">Die zu bearbeitenden Ansichtenmenge.</param>
        /// <param name="index">Die Position.</param>
        /// <seealso cref="ControlBase.RemoveAt"/>
        [DebuggerStepThrough]
        public static void RemoveAt(Control.ControlCollection coll, 
                                    int index)
        {
            // Parameterpr?fung
            // Wenn die Ansichtsmenge gueltig, 
            // und die Position gueltig ist, dann...
            if ((coll != null) && (index >= 0) && (index < coll.Count))
            {
                Remove(coll, coll[index]);
            }
        }


        /// <summary>
        /// Entfernt die in der <paramref name="form" />mit der
        /// Kindansicht <paramref name="source" /> zugeordnete 
        /// Ansicht.
        /// </summary>
        /// <param name="source">Kindansicht.</param>
        /// <param name="form">Ansicht, deren <see cref="Control.Parent" /> entfernt werden soll.</param>
        public static void RemoveForm(Control source, Form form)
        {
            // Das nächstgelegene ContainerControl suchen.
            ContainerControl container = source.FindForm();

            if (container == null)
            {
                container = source as ContainerControl;
            }

            Button buttonTemporary = new Button();
            buttonTemporary.Visible = false;

            // Die Speicherstelle in die besitzende Ansicht 
            // als Kindansicht einfuegen.
            container.Controls.Add(buttonTemporary);

            // Die Speicherstelle als Steuerelement zum Empfang der Tastatureingaben
            // bereitmachen.
            container.ActiveControl = buttonTemporary;

            // Parent Control leeren
            form.Parent = null;

            // Die Speicherstelle entsorgen.
            buttonTemporary.Dispose();

            // Die Speicherstelle entfernen.
            container.Controls.Remove(buttonTemporary);
        }
    }
}
