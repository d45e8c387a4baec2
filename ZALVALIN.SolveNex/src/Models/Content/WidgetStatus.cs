namespace ZALVALIN.SolveNex.Models.Content
{
    /// <summary>
    /// The result of comparing a received widget with the one already present.
    /// </summary>
    public enum WidgetStatus
    {
        AlreadyExist,   //Widget zaten var ve versiyon alanları aynı
        NeedsUpdate,    //Widget var ama versiyon alanı farklı
        NotExist        //Widget yok
    }
}
