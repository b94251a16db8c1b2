/*
 * Keeps one row of ldp_ld_ext_ped_venda, keyed by nrPedido, in the object's properties and writes
 * it back with parameterized insert, update and delete statements. Localizar reads the row into
 * DsLdExtPedVenda, and CarregaAtributos copies its first row into the properties. Validar later
 * checks that same DataSet before an update and queries for a duplicate key before an insert.
 * IncluiDados runs the whole cycle from one fixed-width text line: it takes the key and deletes on
 * operation "D"; otherwise it looks the row up, overwrites the properties from the line and then
 * updates or inserts. Failures return false and leave messages in Erros, which is exposed as Erro.
 */
using System;
using System.Collections;
using System.Data;
using dba;
using Util;

namespace Tabelas
{
    public class LdExtPedVenda
    {
        /// <summary>
        /// Holds the last statement built. Validar and Localizar overwrite it, so each writing
        /// method rebuilds its own statement after validating.
        /// </summary>
        string Sql = "";
        /// <summary>
        /// One DbAcesso instance serves every query of this object, and its Erros list is checked
        /// after each call. Incluir, Modificar, Excluir and Localizar copy only its first message,
        /// while Validar copies all of them.
        /// </summary>
        DbAcesso dbAcess = new DbAcesso();
        /// <summary>
        /// Filled by Localizar and read by CarregaAtributos. Validar takes a row in it as the
        /// go-ahead for Modificar.
        /// </summary>
        DataSet DsLdExtPedVenda = new DataSet();
        /// <summary>
        /// Collects messages for the caller. Most public methods clear it on entry, so it normally
        /// reflects only the latest operation.
        /// </summary>
        ArrayList Erros = new ArrayList();
        Funcoes Funcoes = new Funcoes();

        /* ------------------------------ INICIO ATRIBUTOS ---------------------------- */ 
        string _NrPedido = "";
        string _TipoTabela = "";
        string _NomeAbLogistica = "";
        decimal _CustoLogistica = 0;
        decimal _RentabilidadeProjetada = 0;
        decimal _RentabilidadeReal = 0;
        decimal _CustoFrete = 0;
        decimal _CustoDespAdm = 0;
        decimal _CustoDespCom = 0;
        decimal _DescFin = 0;
        public decimal CustoLogistica
        {
            set { _CustoLogistica = value; }
            get { return _CustoLogistica; }
        }
        public decimal RentabilidadeProjetada
        {
            set { _RentabilidadeProjetada = value; }
            get { return _RentabilidadeProjetada; }
        }
        public decimal RentabilidadeReal
        {
            set { _RentabilidadeReal = value; }
            get { return _RentabilidadeReal; }
        }
        public decimal CustoFrete
        {
            set { _CustoFrete = value; }
            get { return _CustoFrete; }
        }
        public decimal CustoDespAdm
        {
            set { _CustoDespAdm = value; }
            get { return _CustoDespAdm; }
        }
        public decimal CustoDespCom
        {
            set { _CustoDespCom = value; }
            get { return _CustoDespCom; }
        }
        public decimal DescFin
        {
            set { _DescFin = value; }
            get { return _DescFin; }
        }
        public string NomeAbLogistica
        {
            set { _NomeAbLogistica = value; }
            get { return _NomeAbLogistica; }
        }
        public string TipoTabela
        {
            set { _TipoTabela = value; }
            get { return _TipoTabela; }
        }
        public string NrPedido
        {
            set { _NrPedido = value; }
            get { return _NrPedido; }
        }
        /// <summary>
        /// Returns the same list as Erros. Assigning a new list replaces the one that later methods
        /// add to and clear.
        /// </summary>
        public ArrayList Erro
        {
            get { return Erros; }
            set { Erros = value; }
        }
        /* ------------------------------ FIM ATRIBUTOS ------------------------------- */ 
        private bool CarregaAtributos()
        {
            // Copies only the first row of the first table. An empty DataSet and a table with no
            // rows give the same not-found message and leave the properties unchanged.
            if (DsLdExtPedVenda.Tables.Count == 0)
            {
                Erros.Add("LdExtPedVenda.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
		
            if (DsLdExtPedVenda.Tables[0].Rows.Count == 0)
            {
                Erros.Add("LdExtPedVenda.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
		
            // A missing column or an unconvertible value is caught here. Properties assigned
            // before the failing column keep their new values.
            try
            {
                NrPedido = Funcoes.getString(DsLdExtPedVenda.Tables[0].Rows[0]["nrPedido"]);
                CustoLogistica = Funcoes.getDec(DsLdExtPedVenda.Tables[0].Rows[0]["custoLogistica"]);
                RentabilidadeProjetada = Funcoes.getDec(DsLdExtPedVenda.Tables[0].Rows[0]["rentabilidadeProjetada"]);
                RentabilidadeReal = Funcoes.getDec(DsLdExtPedVenda.Tables[0].Rows[0]["rentabilidadeReal"]);
                CustoFrete = Funcoes.getDec(DsLdExtPedVenda.Tables[0].Rows[0]["custoFrete"]);
                CustoDespAdm = Funcoes.getDec(DsLdExtPedVenda.Tables[0].Rows[0]["custoDespAdm"]);
                CustoDespCom = Funcoes.getDec(DsLdExtPedVenda.Tables[0].Rows[0]["custoDespCom"]);
                TipoTabela = Funcoes.getString(DsLdExtPedVenda.Tables[0].Rows[0]["tipoTabela"]);
                DescFin = Funcoes.getDec(DsLdExtPedVenda.Tables[0].Rows[0]["descFin"]);
                NomeAbLogistica = Funcoes.getString(DsLdExtPedVenda.Tables[0].Rows[0]["nomeAbLogistica"]);
            }
            catch (System.Exception ex)
            {
                Erros.Add("LdExtPedVenda.CarregaAtributos: " + ex.Message);
                return false;
            }		
            return true;
        }
        /// <summary>
        /// Inserts the current property values as a new row. Validar first queries for the same
        /// nrPedido and refuses a duplicate, so no prior Localizar is needed.
        /// </summary>
        public bool Incluir(string Banco)
        {
		
            Erros.Clear();
		
            // Validar dados
            if (!Validar("add", Banco))
            {
                return false;
            }    		
		
            Sql="INSERT INTO ldp_ld_ext_ped_venda (nrPedido,custoLogistica,rentabilidadeProjetada,rentabilidadeReal,custoFrete,custoDespAdm,custoDespCom,tipoTabela,descFin,nomeAbLogistica) " + 
                " VALUES                      (@nrPedido,@custoLogistica,@rentabilidadeProjetada,@rentabilidadeReal,@custoFrete,@custoDespAdm,@custoDespCom,@tipoTabela,@descFin,@nomeAbLogistica) ";
        
            dbAcess.addParam("@nrPedido", NrPedido);
            dbAcess.addParam("@custoLogistica", CustoLogistica);
            dbAcess.addParam("@rentabilidadeProjetada", RentabilidadeProjetada);
            dbAcess.addParam("@rentabilidadeReal", RentabilidadeReal);
            dbAcess.addParam("@custoFrete", CustoFrete);
            dbAcess.addParam("@custoDespAdm", CustoDespAdm);
            dbAcess.addParam("@custoDespCom", CustoDespCom);
            dbAcess.addParam("@tipoTabela", TipoTabela);
            dbAcess.addParam("@descFin", DescFin);
            dbAcess.addParam("@nomeAbLogistica", NomeAbLogistica);
            // Any message in dbAcess.Erros after the statement runs counts as failure, and only
            // the first message is reported.
            dbAcess.execQueryUpdate(Sql, Banco);
            if ( dbAcess.Erros.Count > 0 )
            {
                Erros.Add("LdExtPedVenda.Incluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Updates every non-key column of the row whose nrPedido equals NrPedido. nrPedido appears
        /// only in the WHERE clause, so the key cannot be changed this way. Validar("mod") requires
        /// a successful Localizar beforehand.
        /// </summary>
        public bool Modificar(string Banco)
        {
		
            Erros.Clear();
		
            // Validar dados
            if (!Validar("mod", Banco))
            {
                return false;
            }    		
		
            Sql="UPDATE ldp_ld_ext_ped_venda SET"  + 
                " custoLogistica=@custoLogistica,rentabilidadeProjetada=@rentabilidadeProjetada,rentabilidadeReal=@rentabilidadeReal,custoFrete=@custoFrete,custoDespAdm=@custoDespAdm,custoDespCom=@custoDespCom,tipoTabela=@tipoTabela,descFin=@descFin,nomeAbLogistica=@nomeAbLogistica " +
                " WHERE nrPedido=@nrPedido";
        
            dbAcess.addParam("@nrPedido", NrPedido);
            dbAcess.addParam("@custoLogistica", CustoLogistica);
            dbAcess.addParam("@rentabilidadeProjetada", RentabilidadeProjetada);
            dbAcess.addParam("@rentabilidadeReal", RentabilidadeReal);
            dbAcess.addParam("@custoFrete", CustoFrete);
            dbAcess.addParam("@custoDespAdm", CustoDespAdm);
            dbAcess.addParam("@custoDespCom", CustoDespCom);
            dbAcess.addParam("@tipoTabela", TipoTabela);
            dbAcess.addParam("@descFin", DescFin);
            dbAcess.addParam("@nomeAbLogistica", NomeAbLogistica);
            dbAcess.execQueryUpdate(Sql, Banco);
            if ( dbAcess.Erros.Count > 0 )
            {
                Erros.Add("LdExtPedVenda.Modificar: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Deletes by nrPedido alone. Validar("del") only clears Erros, so no prior Localizar is
        /// needed.
        /// </summary>
        public bool Excluir(string Banco)
        {
		
            Erros.Clear();

            // Validar dados
            if (!Validar("del", Banco))
            {
                return false;
            }    		
		
            Sql=" DELETE FROM ldp_ld_ext_ped_venda " +
                " WHERE nrPedido=@nrPedido";
        
            dbAcess.addParam("@nrPedido", NrPedido);
            dbAcess.execQueryUpdate(Sql, Banco);
            if ( dbAcess.Erros.Count > 0 )
            {
                Erros.Add("LdExtPedVenda.Excluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
		
            return true;
        }
        /// <summary>
        /// Status "mod" checks only that DsLdExtPedVenda, as left by the latest Localizar, holds a
        /// row; it does not compare that row's key with NrPedido. Status "add" runs a lookup and
        /// fails when the key already exists. Any other status, such as "del", passes.
        /// </summary>
        private bool Validar(string Status, string Banco)
        {
		
            Erros.Clear();
		
            #region CAMPOS GERAIS
		
		
            if ( Status == "mod" ) // Alteracao
            {
                if (DsLdExtPedVenda.Tables.Count == 0)
                {
                    Erros.Add("LdExtPedVenda.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if (DsLdExtPedVenda.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("LdExtPedVenda.Validar: LdExtPedVenda nao encontrado");
                    return false;
                }
            }

            // Inclusao 
            if ( Status == "add" )
            {
                // Single quotes in NrPedido are doubled, and a null key becomes an empty string
                // before it is placed in the literal. For example, O'1 is sent as 'O''1'.
                DataSet ds = new DataSet();
                Sql = "SELECT NrPedido FROM ldp_ld_ext_ped_venda " +
                    " WHERE nrPedido='" + (NrPedido ?? "").Replace("'", "''") + "' ";
                ds = dbAcess.execSql(Sql,Banco);
                if ( dbAcess.Erros.Count > 0 )
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }
                if (ds.Tables[0].Rows.Count > 0 )
                {
                    Erros.Add("LdExtPedVenda.Validar: LdExtPedVenda ja cadastrado");
                    return false;
                }
		
            }
            #endregion CAMPOS GERAIS
		
            return true;
        }

        /// <summary>
        /// Applies one imported record, where drDados["Dados"] holds the fixed-width text and
        /// drDados["Operacao"] holds the operation code.
        /// </summary>
        public bool IncluiDados(DataRow drDados, string Banco)
        {
            bool flgAchou = false;			

            try
            {
                // The key is the first 10 characters, trimmed. A line shorter than 10 characters
                // throws ArgumentOutOfRangeException, which is caught, and the record is skipped
                // as a success without touching the database.
                NrPedido = Funcoes.getString(drDados["Dados"].ToString().Substring(0,10)).Trim();
            }
            catch (System.ArgumentOutOfRangeException)
            {
                return true;    
            }
            
            // Operation "D" deletes by key and ends here, so the remaining fields need not be
            // present in the line.
            if (drDados["Operacao"].ToString() == "D")
            {
                if (!Excluir(Banco))
                {
                    return false;
                }
                return true;
            }						

            // Localizar must run before the fields are parsed: it loads the stored values into the
            // properties, and the parsing below then overwrites them with the line's values. A
            // lookup that finds nothing leaves its message in Erros, and the Incluir that follows
            // clears it.
            if ( Localizar(Banco) )
            {
                flgAchou = true;
            }			

            // A line of 10 to 123 characters passes the key step but throws here, so the record
            // fails with a message instead of being written. For example, a 100-character line
            // fails at Substring(100, 8).
            try
            {
                // Each money field takes 15 characters from offset 10 up to 99, followed by an
                // 8-character table type, an 8-character discount and an 8-character logistics
                // name ending at 123. The numeric fields go through getDec and keep their
                // fractions.
                CustoLogistica = Funcoes.getDec(drDados["Dados"].ToString().Substring(10,15));
                RentabilidadeProjetada = Funcoes.getDec(drDados["Dados"].ToString().Substring(25,15));
                RentabilidadeReal = Funcoes.getDec(drDados["Dados"].ToString().Substring(40,15));
                CustoFrete = Funcoes.getDec(drDados["Dados"].ToString().Substring(55,15));
                CustoDespAdm = Funcoes.getDec(drDados["Dados"].ToString().Substring(70,15));
                CustoDespCom = Funcoes.getDec(drDados["Dados"].ToString().Substring(85,15));
                TipoTabela = Funcoes.getString(drDados["Dados"].ToString().Substring(100, 8));
                DescFin = Funcoes.getDec(drDados["Dados"].ToString().Substring(108, 8));
                NomeAbLogistica = Funcoes.getString(drDados["Dados"].ToString().Substring(116,8));
            }
            catch (Exception ex)
            {
                // Erro is the same list as Erros and is not cleared here, so a not-found message
                // from Localizar may come before this one.
                Erro.Add("LdExtPedVenda.IncluiDados: " + ex.Message.ToString());
                return false;
            }

            // The flag from the earlier lookup chooses the statement: a found row is updated, and
            // otherwise a new row is inserted.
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
        /// <summary>
        /// Looks up NrPedido and, on success, overwrites every property from the stored row.
        /// Returns false both on a query error and when no row matches, with the reason in Erros.
        /// </summary>
        public bool Localizar(string Banco)
        {
            DsLdExtPedVenda.Clear();
            Erros.Clear();

            Sql = "SELECT * FROM ldp_ld_ext_ped_venda " +
                " WHERE nrPedido='" + (NrPedido ?? "").Replace("'", "''") + "' ";
            // The returned DataSet replaces the one cleared above and becomes the state that
            // Validar inspects for Modificar.
            DsLdExtPedVenda = dbAcess.execSql(Sql,Banco);
            if ( dbAcess.Erros.Count > 0 )
            {
                Erros.Add("LdExtPedVenda.Localizar: " + dbAcess.Erros[0].ToString());
                return false;
            }
            if ( !CarregaAtributos())
                return false;
            return true;
        }		
    }
}
