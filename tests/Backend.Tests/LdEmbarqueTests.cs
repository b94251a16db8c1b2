/*
 * Checks LdEmbarque.IncluiDados on shipment 530001 with an insert line, a change line, a search
 * and a delete line that carries only the number. Localizar reads back every field after the
 * insert and the change.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdEmbarqueTests
  {
    // A line in the layout that LdEmbarque.IncluiDados reads (318 characters).
    static string Linha(int Nr, string Data, string ValFrete, string ValAbat, string Observacao, string Km)
    {
      // Widths are number 9, FretePago 9 (000000001 reads as 1), due date 10, ValFrete 4, ValAbat
      // 14 and note 200. Toll, loading and daily costs take 10 each, and insurance, ICMS and km
      // take 14 each: 9+9+10+4+14+200+30+42 = 318.
      return Nr.ToString("D9") + "000000001" + Data + ValFrete.PadLeft(4, '0') + ValAbat.PadLeft(14, '0')
        + Observacao.PadRight(200) + "0000012.50" + "0000003.00" + "0000150.00" + "00000000045.10"
        + "00000000018.00" + Km.PadLeft(14, '0');
    }

    [Fact]
    public void ImportaAlteraPesquisaEExclui()
    {
      LdEmbarque Embarque = new LdEmbarque();
      Assert.True(Embarque.IncluiDados(Teste.Linha("I", Linha(530001, "05/03/2026", "1500", "12.25", "Carga seca", "850.5")), Teste.Banco), Embarque.Erro.Count > 0 ? Embarque.Erro[0].ToString() : "");

      LdEmbarque Lido = new LdEmbarque { NrEmbarque = 530001 };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((1, new DateTime(2026, 3, 5), 1500m, 12.25m, "Carga seca"), (Lido.FretePago, Lido.DatVencto, Lido.ValFrete, Lido.ValAbat, Lido.Observacao));
      Assert.Equal((12.5m, 3m, 150m, 45.1m, 18m, 850.5m), (Lido.Pedagio, Lido.CargaDescarga, Lido.Diarias, Lido.Seguro, Lido.Icms, Lido.Km));

      // ValFrete is the 4 characters before ValAbat: changing it must leave ValAbat as it is.
      Assert.True(Embarque.IncluiDados(Teste.Linha("A", Linha(530001, "31/12/2026", "0275", "12.25", "Refrigerada", "99")), Teste.Banco), Embarque.Erro.Count > 0 ? Embarque.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      // 0275 in the 4-character ValFrete field reads back as 275, while ValAbat keeps 12.25.
      Assert.Equal((new DateTime(2026, 12, 31), 275m, 12.25m, "Refrigerada", 99m), (Lido.DatVencto, Lido.ValFrete, Lido.ValAbat, Lido.Observacao, Lido.Km));

      Assert.Single(new LdEmbarque().Pesquisa("530001", Teste.Banco).Tables[0].Rows);

      // A delete line needs only the 9-digit number.
      Assert.True(Embarque.IncluiDados(Teste.Linha("D", 530001.ToString("D9")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ld_embarque WHERE NrEmbarque=530001").Rows);
    }
  }
}
