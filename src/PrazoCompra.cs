/*
 * Keeps one row of ldp_prazo_compra, keyed by the pair nrOrdem and parcela, in the object's
 * properties and writes it back with parameterized insert, update and delete statements. Localizar
 * loads the row into DsPrazoCompra, and CarregaAtributos copies its first row into the properties.
 * Validar checks that DataSet before an update and queries for a duplicate pair before an insert.
 * Pesquisa returns all rows for an order and item and stores them in the same DataSet. IncluiDados
 * applies one fixed-width text line: it parses the key pair and deletes on operation "D";
 * otherwise it looks the row up, reads the remaining fields and updates or inserts.
 */
using System;
using System.Collections;
using System.Data;
using dba;
using Util;

namespace Tabelas
{
	public class PrazoCompra
	{
        /// <summary>
        /// Holds the last statement built. Validar, Pesquisa and Localizar overwrite it, so each
        /// writing method rebuilds its own statement after validating.
        /// </summary>
        string Sql = "";
        DbAcesso dbAcess = new DbAcesso();
        /// <summary>
        /// Filled by Localizar or Pesquisa. CarregaAtributos reads its first row, and Validar takes
        /// any row in it as the go-ahead for Modificar.
        /// </summary>
        DataSet DsPrazoCompra = new DataSet();
        ArrayList Erros = new ArrayList();
        Funcoes Funcoes = new Funcoes();

        /* ------------------------------ INICIO ATRIBUTOS ---------------------------- */ 
        string _ItCodigo = "";
        string _Un = "";
        int _NrOrdem = 0;
        int _Parcela = 0;
        decimal _QtdSalForn = 0;
        /// <summary>
        /// Stays DateTime.MinValue until Localizar or IncluiDados assigns a date.
        /// </summary>
        DateTime _DataEntrega = DateTime.MinValue;
        public DateTime DataEntrega
        {
            set { _DataEntrega = value; }
            get { return _DataEntrega; }
        }
        public string ItCodigo
        {
            set { _ItCodigo = value; }
            get { return _ItCodigo; }
        }
        public string Un
        {
            set { _Un = value; }
            get { return _Un; }
        }
        public int NrOrdem
        {
            set { _NrOrdem = value; }
            get { return _NrOrdem; }
        }
        public int Parcela
        {
            set { _Parcela = value; }
            get { return _Parcela; }
        }
        public decimal QtdSalForn
        {
            set { _QtdSalForn = value; }
            get { return _QtdSalForn; }
        }
        public ArrayList Erro
        {
            get { return Erros; }
            set { Erros = value; }
        }
        /* ------------------------------ FIM ATRIBUTOS ------------------------------- */ 
        private bool CarregaAtributos()
        {
            // Copies only the first row. An empty DataSet or an empty table gives the not-found
            // message and leaves the properties as they were.
            if (DsPrazoCompra.Tables.Count == 0)
            {
                Erros.Add("PrazoCompra.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
		
            if (DsPrazoCompra.Tables[0].Rows.Count == 0)
            {
                Erros.Add("PrazoCompra.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
		
            // A missing column or failed conversion is caught below. Properties assigned before
            // the failing column keep their new values.
            try
            {
                NrOrdem = Funcoes.getInt(DsPrazoCompra.Tables[0].Rows[0]["nrOrdem"]);
                ItCodigo = Funcoes.getString(DsPrazoCompra.Tables[0].Rows[0]["itCodigo"]);
                Parcela = Funcoes.getInt(DsPrazoCompra.Tables[0].Rows[0]["parcela"]);
                Un = Funcoes.getString(DsPrazoCompra.Tables[0].Rows[0]["Un"]);
                QtdSalForn = Funcoes.getDec(DsPrazoCompra.Tables[0].Rows[0]["qtdSalForn"]);
                DataEntrega = Funcoes.convData(DsPrazoCompra.Tables[0].Rows[0]["dataEntrega"]);
            }
            catch (System.Exception ex)
            {
                Erros.Add("PrazoCompra.CarregaAtributos: " + ex.Message);
                return false;
            }		
            return true;
        }
        /// <summary>
        /// Inserts the current property values. Validar("add") first rejects an existing nrOrdem
        /// and parcela pair, so no Localizar is required.
        /// </summary>
        public bool Incluir(string Banco)
        {
		
            Erros.Clear();
		
            // Validar dados
            if (!Validar("add", Banco))
            {
                return false;
            }    		
		
            Sql="INSERT INTO ldp_prazo_compra (nrOrdem,itCodigo,parcela,Un,qtdSalForn,dataEntrega) " + 
                " VALUES              (@nrOrdem,@itCodigo,@parcela,@Un,@qtdSalForn,@dataEntrega) ";
        
            dbAcess.addParam("@nrOrdem", NrOrdem);
            dbAcess.addParam("@itCodigo", ItCodigo);
            dbAcess.addParam("@parcela", Parcela);
            dbAcess.addParam("@Un", Un);
            dbAcess.addParam("@qtdSalForn", QtdSalForn);
            dbAcess.addParam("@dataEntrega", DataEntrega);
            dbAcess.execQueryUpdate(Sql, Banco);
            if ( dbAcess.Erros.Count > 0 )
            {
                Erros.Add("PrazoCompra.Incluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Updates the item, unit, quantity and date of the row matching both nrOrdem and parcela,
        /// and neither key column is in the SET list. Validar("mod") requires DsPrazoCompra to hold
        /// a row first.
        /// </summary>
        public bool Modificar(string Banco)
        {
		
            Erros.Clear();
		
            // Validar dados
            if (!Validar("mod", Banco))
            {
                return false;
            }    		
		
            Sql="UPDATE ldp_prazo_compra SET"  + 
                " itCodigo=@itCodigo,Un=@Un,qtdSalForn=@qtdSalForn," + 
                "dataEntrega=@dataEntrega " +
                " WHERE nrOrdem=@nrOrdem AND parcela=@parcela ";
        
            dbAcess.addParam("@nrOrdem", NrOrdem);
            dbAcess.addParam("@itCodigo", ItCodigo);
            dbAcess.addParam("@parcela", Parcela);
            dbAcess.addParam("@Un", Un);
            dbAcess.addParam("@qtdSalForn", QtdSalForn);
            dbAcess.addParam("@dataEntrega", DataEntrega);
            dbAcess.execQueryUpdate(Sql, Banco);
            if ( dbAcess.Erros.Count > 0 )
            {
                Erros.Add("PrazoCompra.Modificar: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Deletes by the key pair. Validar("del") only clears Erros, so no lookup is needed first.
        /// </summary>
        public bool Excluir(string Banco)
        {
		
            Erros.Clear();

            // Validar dados
            if (!Validar("del", Banco))
            {
                return false;
            }    		
		
            Sql=" DELETE FROM ldp_prazo_compra WHERE nrOrdem=@nrOrdem AND parcela=@parcela ";
        
            dbAcess.addParam("@nrOrdem", NrOrdem);
            dbAcess.addParam("@parcela", Parcela);
            dbAcess.execQueryUpdate(Sql, Banco);
            if ( dbAcess.Erros.Count > 0 )
            {
                Erros.Add("PrazoCompra.Excluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
		
            return true;
        }
        /// <summary>
        /// Status "mod" accepts any row in DsPrazoCompra, whether Localizar or Pesquisa put it
        /// there. Status "add" fails when the pair already exists, and any other status passes.
        /// </summary>
        private bool Validar(string Status, string Banco)
        {
		
            Erros.Clear();
		
            #region CAMPOS GERAIS
		
		
            if ( Status == "mod" ) // Alteracao
            {
                if (DsPrazoCompra.Tables.Count == 0)
                {
                    Erros.Add("PrazoCompra.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if (DsPrazoCompra.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("PrazoCompra.Validar: PrazoCompra nao encontrado");
                    return false;
                }
            }

            // Inclusao 
            if ( Status == "add" )
            {
                DataSet ds = new DataSet();
                // The numbers are written straight into the SQL text. For example, NrOrdem 123 and
                // Parcela 2 give nrOrdem = 123 AND parcela = '2'.
                Sql="SELECT nrOrdem FROM ldp_prazo_compra  WHERE nrOrdem = " + NrOrdem + " AND parcela = '" + Parcela + "'" ;
                ds = dbAcess.execSql(Sql,Banco);
                if ( dbAcess.Erros.Count > 0 )
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }
                if (ds.Tables[0].Rows.Count > 0 )
                {
                    Erros.Add("PrazoCompra.Validar: Ordem para o item ja cadastrado");
                    return false;
                }
		
            }
            #endregion CAMPOS GERAIS
		
            return true;
        }
        /// <summary>
        /// The query filters on the NrOrdem and ItCodigo arguments, so it returns every parcel of
        /// that item in the order.
        /// </summary>
        public DataSet Pesquisa(int NrOrdem,string ItCodigo,string Banco)
        {
            // Unlike the other methods, failure returns null instead of false. A null ItCodigo
            // throws NullReferenceException at Replace before any query runs. The result also
            // replaces DsPrazoCompra, which Validar then sees.
            Erros.Clear();
            Sql="SELECT * FROM ldp_prazo_compra  WHERE nrOrdem = " + NrOrdem + " AND itCodigo = '" + ItCodigo.Replace("'", "''") + "'" ;
            DsPrazoCompra = dbAcess.execSql(Sql,Banco);
            if ( dbAcess.Erros.Count > 0 )
            {
                Erros.Add("PrazoCompra.Pesquisar: " + dbAcess.Erros[0].ToString());
                return null;
            }
            return DsPrazoCompra;
        }
        /// <summary>
        /// Starts from a fresh DataSet and looks up the NrOrdem and Parcela pair. When a row
        /// exists, it overwrites every property with the stored values.
        /// </summary>
        public bool Localizar(string Banco)
        {
            DsPrazoCompra = new DataSet();
            Erros.Clear();
            Sql="SELECT * FROM ldp_prazo_compra WHERE nrOrdem = " + NrOrdem + " AND parcela = '" + Parcela + "'" ;
            DsPrazoCompra = dbAcess.execSql(Sql,Banco);
            if ( dbAcess.Erros.Count > 0 )
            {
                Erros.Add("PrazoCompra.Localizar: " + dbAcess.Erros[0].ToString());
                return false;
            }
            if (!CarregaAtributos())
                return false;
            return true;
        }
        /// <summary>
        /// Layout of drDados["Dados"]: order at 0-7, parcel at 8-12, item code at 13-28, unit at
        /// 30-31, quantity at 32-44 and date at 45-54. Character 29 is not read, so a full line
        /// needs at least 55 characters.
        /// </summary>
        public bool IncluiDados(DataRow drDados, string Banco)
        {
            bool flgAchou = false;			

            try
            {
                // Only the key pair is parsed first, because Excluir and Localizar need it before
                // the rest of the line is read. A line shorter than 13 characters fails here, and
                // the list is cleared so it holds just this message.
                NrOrdem = Funcoes.getInt(drDados["Dados"].ToString().Substring(0,8));
                Parcela = Funcoes.getInt(drDados["Dados"].ToString().Substring(8,5));		
            }
            catch (Exception ex)
            {
                Erro.Clear();
                Erro.Add("PrazoCompra.IncluiDados: " + ex.Message.ToString());
                return false;
            }
            
            // Operation "D" deletes and returns without reading the other fields.
            if (drDados["Operacao"].ToString() == "D")
            {
                if ( !Excluir(Banco) )
                {
                    return false;
                }
                return true;
            }						

            // Localizar runs before the full parse, so the line's values assigned next overwrite
            // the stored ones. A not-found message it leaves is cleared by the Incluir that
            // follows.
            if ( Localizar(Banco) )
            {
                flgAchou = true;
            }			

            try
            {
                // A line of 13 to 54 characters passes the key step but fails here. For example, a
                // 40-character line throws at Substring(32, 13).
                NrOrdem = Funcoes.getInt(drDados["Dados"].ToString().Substring(0,8));
                ItCodigo = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(13,16));
                Parcela = Funcoes.getInt(drDados["Dados"].ToString().Substring(8,5));
                Un = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(30,2));
                QtdSalForn = Funcoes.getDec(drDados["Dados"].ToString().Substring(32,13));
                DataEntrega = Funcoes.convData(drDados["Dados"].ToString().Substring(45,10));
            }
            catch (Exception ex)
            {
                Erro.Add("PrazoCompra.IncluiDados: " + ex.Message.ToString());
                return false;
            }


            // A row found by Localizar is updated, and otherwise the record is inserted.
            if ( !flgAchou )
            {
                if ( !Incluir(Banco) )
                {
                    return false;
                }
            }
            else
            {
                if ( !Modificar(Banco) )
                {
                    return false;
                }
            }			
            return true;
        }		
	}
}
