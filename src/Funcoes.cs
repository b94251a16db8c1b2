using System;
using System.Globalization;

namespace Util
{
  /// <summary>
  /// Reads the fields of the fixed-width interface files and the values that come back from the
  /// database, and writes dates as text for SQL. Text that is no number or date throws; the
  /// callers catch it where they already do.
  /// </summary>
  public class Funcoes
  {
    //--------------------------------------------numeros
    public int getInt(object Valor)
    {
      return int.Parse(Texto(Valor), NumberStyles.Integer, CultureInfo.InvariantCulture);
    }

    public decimal getDec(object Valor)
    {
      return decimal.Parse(Texto(Valor), NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    //--------------------------------------------textos
    // A value read from the database: DBNull gives an empty text.
    public string getString(object Valor)
    {
      return Texto(Valor);
    }

    // A field cut from a line of an interface file, without its padding.
    public string getStringArquivo(string Valor)
    {
      return Valor.Trim();
    }

    //--------------------------------------------datas
    // A DateTime from the database, or the dd/MM/yyyy (10 characters) or dd/MM/yy (8 characters)
    // text of the files.
    public DateTime convData(object Valor)
    {
      if (Valor is DateTime) return (DateTime)Valor;
      string Data = Texto(Valor);
      return DateTime.ParseExact(Data, Data.Length == 8 ? "dd/MM/yy" : "dd/MM/yyyy", CultureInfo.InvariantCulture);
    }

    // The date as text that the database reads between quotes.
    public string getDataSql(DateTime Data)
    {
      return Data.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    // The same date without separators (yyyyMMdd), also bound as a parameter.
    public string getDataSqlN(DateTime Data)
    {
      return Data.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
    }

    string Texto(object Valor)
    {
      return Convert.ToString(Valor, CultureInfo.InvariantCulture).Trim();
    }
  }
}
