namespace BRARENEX.Workflow.Apis.Transactions.Enum
{
    /// <summary>E-mail templates sent by their system code (the template of that name).</summary>
    public enum EmailSystemCode
    {
        SudoInvoiceCancelUpdate,
        SudoInvoiceManual
    }
}
