using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class PrazoCompraTests
  {
    // A line in the layout that PrazoCompra.IncluiDados reads (order 70000001, parcel 3).
    static string Linha(string ItCodigo, string Un, string Qtd, string Data)
    {
      return "70000001" + "00003" + ItCodigo.PadRight(16) + " " + Un.PadRight(2) + Qtd.PadLeft(13, '0') + Data;
    }

    [Fact]
    public void ImportaAlteraPesquisaEExclui()
    {
      PrazoCompra Prazo = new PrazoCompra();
      Assert.True(Prazo.IncluiDados(Teste.Linha("I", Linha("7IT-PRAZO-A", "KG", "12.5", "05/03/2026")), Teste.Banco), Prazo.Erro.Count > 0 ? Prazo.Erro[0].ToString() : "");

      PrazoCompra Lido = new PrazoCompra { NrOrdem = 70000001, Parcela = 3 };
      Assert.True(Lido.Localizar(Teste.Banco), Lido.Erro.Count > 0 ? Lido.Erro[0].ToString() : "");
      Assert.Equal(("7IT-PRAZO-A", "KG", 12.5m, new DateTime(2026, 3, 5)), (Lido.ItCodigo, Lido.Un, Lido.QtdSalForn, Lido.DataEntrega));

      // The update changes the item and a fractional quantity, which Localizar must load back whole.
      Assert.True(Prazo.IncluiDados(Teste.Linha("A", Linha("7IT-PRAZO-B", "UN", "7.25", "31/12/2026")), Teste.Banco), Prazo.Erro.Count > 0 ? Prazo.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("7IT-PRAZO-B", "UN", 7.25m, new DateTime(2026, 12, 31)), (Lido.ItCodigo, Lido.Un, Lido.QtdSalForn, Lido.DataEntrega));

      // Pesquisa finds the order's parcels of the item asked for, and only those.
      PrazoCompra Busca = new PrazoCompra();
      Assert.Single(Busca.Pesquisa(70000001, "7IT-PRAZO-B", Teste.Banco).Tables[0].Rows);
      Assert.Empty(Busca.Pesquisa(70000001, "7IT-PRAZO-A", Teste.Banco).Tables[0].Rows);

      Assert.True(Prazo.IncluiDados(Teste.Linha("D", Linha("", "", "0", "01/01/2026")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_prazo_compra WHERE nrOrdem=70000001").Rows);
    }
  }
}
