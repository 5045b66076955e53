namespace PrintSystem.PrintProcess
{
    /// <summary>
    /// One output of a print job. ValidateTask is asked when the task is added, Validate before
    /// the job runs, then Process and PostProcess.
    /// </summary>
    public interface IPrintTask
    {
        IPrintJob Parent { get; set; }
        void Process();
        void PostProcess();
        ValidationResult Validate();
        ValidationResult ValidateTask();
    }
}
