namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
   partial class ButtonPanel
   {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         this.SuspendLayout();
         // 
         // ButtonPanel
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Name = "ButtonPanel";
         this.Load += new System.EventHandler(this.ButtonPanel_Load);
         this.ResumeLayout(false);
      }
   }
}
